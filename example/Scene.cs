// The scene that Unity would load: it creates the game's objects, fills their serialized fields as
// Unity's serializer does, then activates those shown at load. Art is a blank placeholder: a Sprite
// or an AudioClip is only a name.
using System.Reflection;
using UnityEngine;

public static class Scene {

	/// <summary>
	/// Clearing first makes Build repeatable: each call discards the previous objects, pending
	/// updates, frame count and clock.
	/// </summary>
	public static void Build () {
		World.Clear ();
		var shown = new List<GameObject> ();
		// Every object starts inactive so no Awake or OnEnable runs before its fields are filled;
		// objects marked show are switched on together at the end.
		GameObject New (string name, bool show = false, float anime = 0) {
			var o = new GameObject (name);
			o.SetActive (false);
			// Added while inactive, the Animation does not auto-play; it plays for anime seconds
			// whenever the object is activated.
			if (anime > 0) o.AddComponent<Animation> ().length = anime;
			if (show) shown.Add (o);
			return o;
		}
		GameObject MakeEffect (string name) {
			var o = New (name, anime: 0.5f);
			Fill (o.AddComponent<Effect> (), "myAnime", o.GetComponent<Animation> ());
			return o;
		}
		// A money popup with its own label, used for the five dialog popups and the currency
		// popup.
		moneyEffect Money (string name) {
			var o = New (name, anime: 0.5f);
			return Fill (o.AddComponent<moneyEffect> (), "myAnime", o.GetComponent<Animation> (), "myTrans", o.transform, "myLabel", o.AddComponent<UILabel> ());
		}
		T Shown<T> (string name) where T : Component, new() => New (name, true).AddComponent<T> ();
		Sprite Sprite (string name) => new Sprite { name = name };

		var cutIn = New ("CutIn", anime: 1f);
		var eaCutIn = New ("EACutIn", anime: 1f);
		var dialogs = Shown<DialogManager> ("DialogManager");
		// The cut-in holds two UISprites: the first added fills cutInSprite and the second
		// cutInBack, the order GetComponents returns them in.
		Fill (dialogs, "cutIn", cutIn, "cutInAnime", cutIn.GetComponent<Animation> (), "cutInSprite", cutIn.AddComponent<UISprite> (),
			"cutInBack", cutIn.AddComponent<UISprite> (), "EACutIn", eaCutIn, "EACutInAnime", eaCutIn.GetComponent<Animation> (),
			"smokeEffect", MakeEffect ("DialogSmoke"), "debtSmoke", MakeEffect ("DebtSmoke"),
			"moneyEffects", Enumerable.Range (0, 5).Select (i => Money ("MoneyEffect" + i)).ToArray (),
			"RDetailText", new[] { "人族：手先が器用な種族", "獣族：足が速い種族", "鬼族：力が強い種族" });
		// Each dialog panel is a blank hidden object named after the field it fills.
		foreach (var name in new[] { "frame", "dBuy", "dNonBuy", "dBuyComp", "dPlus", "dRepay", "dChara", "dMoku", "dRace", "dRDetail", "dTop", "dStart", "dEnd", "dLoading", "dItemUse", "dItemStop", "dMoney", "dReview" })
			Fill (dialogs, name, New (name));
		// Labels go on panels found by name, so this must follow the loop above; First throws if a
		// panel is missing.
		foreach (var (label, dialog) in new[] { ("BuyLabel", "dBuy"), ("nonBuyLabel", "dNonBuy"), ("PlusLabel", "dPlus"), ("RDetailLabel", "dRDetail"), ("moneyLabel", "dMoney") })
			Fill (dialogs, label, World.objects.First (o => o.name == dialog).AddComponent<UILabel> ());

		var combo = Shown<ComboManager> ("ComboManager");
		var comboFrame = Shown<UISprite> ("ComboFrame");
		// The frame's resting alpha, which the combo tests expect back after a combo ends.
		comboFrame.alpha = 0.004f;
		Fill (combo, "myTrans", combo.transform, "comboFrame", comboFrame, "combo1", Shown<UISprite> ("Combo1"), "combo10", Shown<UISprite> ("Combo10"),
			"comboWaitFix", 1.5f, "strength", new Vector3 (0.3f, 0.3f, 0), "duration", 0.3f, "randomness", 90f, "vibrato", 10);

		var debtText = Shown<SpriteRenderer> ("DebtText");
		debtText.sprite = Sprite ("debt_text");
		var debt = Shown<DebtManager> ("DebtManager");
		// Digit0 is the ones place; sprites "0" to "9" draw digits and "blank" fills unused
		// places.
		Fill (debt, "debtNumSPR", Enumerable.Range (0, 8).Select (i => Shown<SpriteRenderer> ("Digit" + i)).ToArray (),
			"numbers", Enumerable.Range (0, 10).Select (i => Sprite (i.ToString ())).ToArray (), "clear", Sprite ("blank"),
			"comma1", New ("Comma1", true), "comma2", New ("Comma2", true), "textSPR", debtText, "textSP", Sprite ("clear_text"));

		var effects = Shown<EffectManager> ("EffectManager");
		Fill (effects, "effects", new[] { "AttackEffect", "HitEffect", "SmokeEffect", "BlackSmokeEffect", "LevelUpEffect" }.Select (MakeEffect).ToArray ());

		var font = New ("FontEffect", anime: 0.5f);
		Fill (font.AddComponent<FontEffect> (), "myAnime", font.GetComponent<Animation> (), "fontSpr", font.AddComponent<SpriteRenderer> (),
			"fontSp", new[] { Sprite ("font_sugoi"), Sprite ("font_umai"), Sprite ("font_hayai") },
			"colors", new[] { new Color (1, 1, 1, 1), new Color (1, 0.8f, 0, 1) });

		// A shown object at a fixed position, for targets whose position the managers read.
		Transform At (string name, float x, float y) {
			var t = New (name, true).transform;
			t.position = new Vector3 (x, y, 0);
			return t;
		}
		var objs = Shown<ObjManager> ("ObjManager");
		Fill (objs, "stageObjs", new[] { At ("Stage0", -2, 1), At ("Stage1", 0, 1.5f), At ("Stage2", 2, 1) }, "player", At ("Player", 0, -3),
			"effectManager", effects, "comboManager", combo, "dialogManager", dialogs);

		var ui = Shown<UIManager> ("UIManager");
		Fill (ui, "normalUI", New ("NormalUI", true));

		var game = Shown<GameManager> ("GameManager");
		var audio = game.gameObject.AddComponent<AudioSource> ();
		// With comboBonus 1000 a three-hit combo pays 3000 koban.
		Fill (game, "debt", 5000000, "nowSave", 0, "myLevel", 1, "skillNum", 1, "comboBonus", 1000, "reviewURL", "https://example.com/review",
			"audioSource", audio, "cutInClip", new AudioClip { name = "cutin_se" }, "smokeClip", new AudioClip { name = "smoke_se" },
			"currencyEffect", Money ("CurrencyEffect"), "objManager", objs, "uiManager", ui, "debtManager", debt);

		// Activation in creation order runs each script's Awake then OnEnable, after every
		// reference is in place; Start waits for the first World.Run frame.
		foreach (var o in shown)
			o.SetActive (true);
	}

	// Sets serialized fields by name, private ones included: name, value, name, value…
	static T Fill<T> (T target, params object[] fields) {
		// Fields come in name/value pairs; a name the runtime type does not have makes GetField
		// return null and SetValue throw.
		for (int i = 0; i < fields.Length; i += 2)
			target.GetType ().GetField ((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, fields[i + 1]);
		// Returning the target lets a Fill call be the result of a helper, as in Money.
		return target;
	}
}
