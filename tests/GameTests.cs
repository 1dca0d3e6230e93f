/*
 * Drive the example scene's managers directly and check what is shown, which sprites and labels
 * appear, and how money and stored choices change. xUnit makes a fresh instance per test, so the
 * constructor rebuilds the scene each time; game time moves only through World.Run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the example's scene as the host's commands do.
public class GameTests {

	public GameTests () {
		// Deleting the prefs file first keeps a review choice stored by one test from changing
		// another.
		PlayerPrefs.DeleteAll ();
		Scene.Build ();
		// One frame so every shown script has had Start.
		World.Run (1 / 60f);
	}

	static GameObject O (string name) => World.objects.First (o => o.name == name);
	static T C<T> (string name) => O (name).GetComponent<T> ();
	static GameManager Game => GameManager.Instance;
	static DialogManager Dialogs => C<DialogManager> ("DialogManager");
	/// <summary>
	/// The object's name is the failure message, so a failed check says which one is still open.
	/// </summary>
	static void Closed (params string[] names) => Assert.All (names, n => Assert.False (O (n).activeSelf, n));
	static string Digits () => string.Join (" ", Enumerable.Range (0, 8).Select (i => C<SpriteRenderer> ("Digit" + i).sprite.name));

	[Fact]
	public void ComboPaysItsBonusWhenTheWindowCloses () {
		var combo = C<ComboManager> ("ComboManager");
		for (int i = 0; i < 3; i++)
			combo.combo ();
		Assert.Equal ("game_conbo_3", C<UISprite> ("Combo1").spriteName);
		Assert.Equal ("game_conbo_0", C<UISprite> ("Combo10").spriteName);
		// 3.1 s, or 186 frames; three hits at comboBonus 1000 pay 3000.
		World.Run (1.5f + 2 * 0.65f + 0.3f);
		Assert.Equal (3000, Game.nowSave);
		Assert.Equal (0.004f, C<UISprite> ("ComboFrame").alpha);

		combo.combo ();
		Assert.Equal ("game_conbo_1", C<UISprite> ("Combo1").spriteName);
		World.Run (2f);
		Assert.Equal (3000, Game.nowSave);
	}

	[Fact]
	public void DebtDisplayFillsFromTheOnesDigitWithItsCommas () {
		foreach (var (debt, digits, comma1, comma2) in new[] {
			(1234567, "7 6 5 4 3 2 1 blank", true, true), (4321, "1 2 3 4 blank blank blank blank", false, true), (321, "1 2 3 blank blank blank blank blank", false, false) }) {
			// debt is private with no setter, so it is written by reflection.
			typeof (GameManager).GetField ("debt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (Game, debt);
			C<DebtManager> ("DebtManager").setDebtNum ();
			Assert.Equal (digits, Digits ());
			// Comma1 marks millions and Comma2 thousands: 4321 shows only Comma2.
			Assert.Equal ((comma1, comma2), (O ("Comma1").activeSelf, O ("Comma2").activeSelf));
		}
		Game.nowSave = 2500;
		// After clearing, the digits show nowSave 2500 instead of the debt.
		Game.EndingEnd ();
		Assert.Equal ("0 0 5 2 blank blank blank blank", Digits ());
		Assert.Equal ("clear_text", C<SpriteRenderer> ("DebtText").sprite.name);
	}

	[Fact]
	public void ShopDialogsShowPricesAndClose () {
		Dialogs.OnBuyDialog (150000);
		Assert.True (O ("frame").activeSelf);
		Assert.EndsWith ("\n値段 150,000両", C<UILabel> ("dBuy").text);
		Dialogs.HideBuyDialog ();
		Closed ("dBuy", "frame");

		Dialogs.OnBuyDialog (150000);
		Dialogs.OnBuyComp ();
		Closed ("dBuy");
		Assert.True (O ("dBuyComp").activeSelf && O ("frame").activeSelf);
		Dialogs.HideBuyCompDialog ();
		Closed ("dBuyComp", "frame");

		// The second argument is the shortfall, shown as 1,234.
		Dialogs.OnNonBuy (150000, 1234);
		Assert.Equal ("値段 150,000両\n小判が1,234両不足しています\n購入できません！", C<UILabel> ("dNonBuy").text);
		Dialogs.HideNonBuyDialog ();
		Closed ("dNonBuy", "frame");
	}

	[Fact]
	public void CoinDialogAsksForAReviewUntilAChoiceIsStored () {
		Dialogs.OnPlusDialog (30000, true);
		Assert.StartsWith ("ハンゾーの稼いできた小判\n30,000両", C<UILabel> ("dPlus").text);
		Dialogs.OnPlusDialog (30000, false);
		Assert.StartsWith ("ハンゾーの稼ぎ+装備を売って\n小判30,000両", C<UILabel> ("dPlus").text);
		Dialogs.HidePlusDialog ();
		Closed ("dPlus");
		// No review choice is stored yet, so closing the coin dialog opens the review request.
		Assert.True (O ("dReview").activeSelf && O ("frame").activeSelf);

		// Turned off first so the later check proves SelectReview turns it back on.
		O ("NormalUI").SetActive (false);
		var log = new StringWriter ();
		var stdout = System.Console.Out;
		// Application.OpenURL here logs through Debug.Log to the console, so stdout is captured;
		// finally restores it even if SelectReview throws.
		System.Console.SetOut (log);
		try {
			Dialogs.SelectReview ();
		} finally {
			System.Console.SetOut (stdout);
		}
		Assert.Contains ("open: https://example.com/review", log.ToString ());
		Assert.Equal (3, Game.consumeItem);
		Closed ("dReview", "frame");
		Assert.True (O ("NormalUI").activeSelf);

		// The prefs file survives Build, so the stored choice now stops the review request from
		// opening.
		Scene.Build ();
		World.Run (1 / 60f);
		Dialogs.OnPlusDialog (1000);
		Dialogs.HidePlusDialog ();
		Closed ("dPlus", "frame", "dReview");
	}

	[Fact]
	public void NotNowStoresNothingAndNoStoresTheChoiceWithoutItems () {
		Dialogs.HidePlusDialog ();
		Dialogs.SelectNotNowReview ();
		Closed ("dReview", "frame");
		// Not now stores nothing, so the next coin dialog asks again.
		Assert.Equal (0, PlayerPrefs.GetInt ("PlayerPrefsReview", 0));

		Dialogs.HidePlusDialog ();
		Assert.True (O ("dReview").activeSelf);
		Dialogs.SelectNoReview ();
		Assert.Equal (1, PlayerPrefs.GetInt ("PlayerPrefsReview", 0));
		// Declining grants no items, unlike reviewing, which gave 3.
		Assert.Equal (0, Game.consumeItem);
		Dialogs.HidePlusDialog ();
		Closed ("dReview", "frame");
	}

	[Fact]
	public void StartAllowanceAndEndDialogs () {
		Dialogs.OnStartDialog ();
		Dialogs.HideStartDialog ();
		Closed ("dStart", "frame");
		Assert.Equal (150000, Game.nowSave);

		// At level 4 the allowance is 10000, shown without separators.
		Game.myLevel = 4;
		Dialogs.OnMoneyDialog ();
		Assert.Contains ("\n10000両", C<UILabel> ("dMoney").text);
		Dialogs.HideMoneyDialog ();
		Closed ("dMoney", "frame");
		Assert.Equal (160000, Game.nowSave);

		// Off first so the check below shows the end dialog restores it.
		O ("NormalUI").SetActive (false);
		Dialogs.OnEndDialog ();
		Dialogs.HideEndDialog ();
		Closed ("dEnd", "frame");
		Assert.True (Game.clearFlag);
		Assert.True (O ("NormalUI").activeSelf);
	}

	[Fact]
	public void TutorialDialogsOpenAndClose () {
		// Index 1 picks the second RDetailText entry.
		Dialogs.OnRDetailDialog (1);
		Assert.Equal ("獣族：足が速い種族", C<UILabel> ("dRDetail").text);
		Dialogs.HideRDetailDialog ();
		Closed ("dRDetail", "frame");

		Dialogs.OnTRepayDialog ();
		Assert.True (O ("dRepay").activeSelf && O ("frame").activeSelf);
		Dialogs.HideTRepayDialog ();
		Closed ("dRepay", "frame");
	}

	[Fact]
	public void CutInEndsInTheSpecialAttack () {
		Game.skillNum = 2;
		Dialogs.ShowCutIn ();
		// The two sprites in the order added: cutInSprite then cutInBack.
		Assert.Equal (new[] { "cutin02", "cutin_bg02" }, O ("CutIn").GetComponents<UISprite> ().Select (s => s.spriteName));
		// Half the 1 s cut-in animation: still showing, no attack yet.
		World.Run (0.5f);
		Assert.True (O ("CutIn").activeSelf);
		Closed ("AttackEffect");

		World.Run (0.6f);
		Closed ("CutIn");
		Assert.True (O ("AttackEffect").activeSelf && O ("HitEffect").activeSelf);
		// The one AttackEffect object is moved to each stage target in turn and left at Stage2,
		// the last.
		Assert.Equal (new Vector3 (2, 1, 0), O ("AttackEffect").transform.position);
		Assert.Equal ("game_conbo_3", C<UISprite> ("Combo1").spriteName);
	}

	[Fact]
	public void EnemyAttackCutInEndsInTheDamage () {
		Dialogs.ShowEACutIn ();
		World.Run (0.5f);
		Assert.True (O ("EACutIn").activeSelf);
		Closed ("HitEffect");

		World.Run (0.6f);
		Closed ("EACutIn");
		Assert.True (O ("HitEffect").activeSelf);
		Assert.Equal (new Vector3 (0, -3, 0), O ("HitEffect").transform.position);
	}

	[Fact]
	public void MoneyPopupsTakeTurns () {
		// Six popups on five objects: the sixth wraps back to MoneyEffect0.
		for (int i = 1; i <= 6; i++)
			Dialogs.ShowMoneyEffect (new Vector3 (i, 0, 0), i);
		Assert.Equal ("+6", C<UILabel> ("MoneyEffect0").text);
		Assert.Equal (new Vector3 (6, 0, 0), O ("MoneyEffect0").transform.position);
		Assert.Equal ("+5", C<UILabel> ("MoneyEffect4").text);
		Assert.Equal (new Vector3 (5, 0, 0), O ("MoneyEffect4").transform.position);

		Game.addEffectCurrencyFree (100);
		Game.addEffectCurrencyFree (200);
		Assert.Equal (300, Game.nowSave);
		World.Run (0.3f);
		// The CurrencyEffect shows each amount in turn: +100 first, +200 after a further 0.3 s.
		Assert.Equal ("+100", C<UILabel> ("CurrencyEffect").text);
		World.Run (0.3f);
		Assert.Equal ("+200", C<UILabel> ("CurrencyEffect").text);
		Assert.True (O ("CurrencyEffect").activeSelf);
	}

	[Fact]
	public void EffectsShowWhereTheyAreSentAndHide () {
		var effects = C<EffectManager> ("EffectManager");
		effects.AttackEffect (new Vector3 (1, 2, 3));
		// The hit effect is placed on the attack position.
		Assert.Equal (new Vector3 (1, 2, 3), O ("HitEffect").transform.position);
		Assert.True (O ("AttackEffect").activeSelf && O ("HitEffect").activeSelf);
		World.Run (0.6f);
		Closed ("AttackEffect", "HitEffect");

		effects.LvEffect (new Vector2 (4, 5));
		Assert.Equal (new Vector3 (4, 5, 0), O ("LevelUpEffect").transform.position);
		Dialogs.ShowSmoke (new Vector3 (1, 1, 0), 3f);
		Assert.Equal (new Vector3 (3, 3, 1), O ("DialogSmoke").transform.localScale);
		Assert.True (O ("DialogSmoke").activeSelf);

		// The first showing of each new scene takes a random sprite, not always the first.
		var first = Enumerable.Range (0, 20).Select (_ => {
			// Twenty fresh scenes; Assert.Contains below passes if any first sprite differs from
			// the first entry.
			Scene.Build ();
			O ("FontEffect").SetActive (true);
			return C<SpriteRenderer> ("FontEffect").sprite.name;
		}).ToList ();
		Assert.Contains (first, s => s != "font_sugoi");
		// The last scene built is the one played here.
		World.Run (0.6f);
		Closed ("FontEffect");
	}
}
