// The host: builds the scene, runs its first frame, then plays it with one typed command a line
// (see README): "Name.Method args…", "set Name.field value", "wait seconds" and "show".
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Instance fields of any visibility, so "set" reaches the private serialized fields too.
const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

Scene.Build ();
// One frame of 1/60 s, so every active script's Start has run before the first command.
World.Run (1 / 60f);
for (string line; (line = Console.ReadLine ()) != null;) {
	// Commands are echoed so the output reads as a transcript.
	Console.WriteLine ("> " + line);
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		// An empty line does nothing; "wait 0.5" plays 30 frames, since World.Run rounds
		// seconds×60.
		if (words.Length == 0) continue;
		else if (words[0] == "wait" && words.Length == 2) World.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show" && words.Length == 1) Show ();
		else if (words[0] == "set" && words.Length == 3) {
			// The field is looked up on each component's runtime type; the first component whose
			// type has it wins.
			var (target, field) = Find (words[1], (t, name) => t.GetField (name, Fields));
			field.SetValue (target, Convert (words[2], field.FieldType));
		} else if (words[0].Contains ('.')) {
			// Only public methods, matched by name and argument count; the first match found is
			// called.
			var (target, method) = Find (words[0], (t, name) => t.GetMethods ().FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == words.Length - 1));
			// Each word is converted to its parameter's type, so "DialogManager.OnBuyDialog
			// 150000" passes the int 150000.
			method.Invoke (target, method.GetParameters ().Select ((p, i) => Convert (words[i + 1], p.ParameterType)).ToArray ());
		} else Console.WriteLine ("unknown command: " + words[0]);
	} catch (Exception e) {
		// Invoke wraps a called method's exception, so the inner message is printed; the loop
		// carries on.
		Console.WriteLine ("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
	}
}

// "Name.member": the first component of the object named Name that has the member.
static (Component, T) Find<T> (string path, Func<Type, string, T> member) where T : class {
	// Only the first and last parts are used, so "A.B.c" acts as "A.c".
	var parts = path.Split ('.');
	var o = World.objects.FirstOrDefault (o => o.name == parts[0]) ?? throw new Exception ("unknown object: " + parts[0]);
	foreach (var c in o.GetComponents<Component> ())
		if (member (c.GetType (), parts[^1]) is T found) return (c, found);
	// Builds e.g. "Player has no field speed that fits" from FieldInfo or MethodInfo.
	throw new Exception ($"{parts[0]} has no {typeof (T).Name.Replace ("Info", "").ToLowerInvariant ()} {parts[^1]} that fits");
}

static object Convert (string text, Type type) {
	// ChangeType with the invariant culture, so "0.5" parses the same on every locale.
	if (type != typeof (Vector3) && type != typeof (Vector2)) return System.Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	var v = text.Split (',').Select (f => float.Parse (f, CultureInfo.InvariantCulture)).ToArray ();
	// "1,2" makes a Vector2 and "1,2,3" a Vector3; any other count is a FormatException.
	if (v.Length != (type == typeof (Vector2) ? 2 : 3)) throw new FormatException ($"'{text}' is not a {type.Name}");
	return type == typeof (Vector2) ? (object)new Vector2 (v[0], v[1]) : new Vector3 (v[0], v[1], v[2]);
}

static void Show () {
	foreach (var o in World.objects.Where (o => o.activeSelf)) {
		var shows = new List<string> ();
		foreach (var c in o.GetComponents<Component> ())
			switch (c) {
			case UILabel label: shows.Add ("text \"" + label.text?.Replace ("\n", "\\n") + "\""); break;
			case UISprite sprite: shows.Add ($"sprite {sprite.spriteName} alpha {sprite.alpha}"); break;
			case SpriteRenderer renderer: shows.Add ("sprite " + renderer.sprite?.name); break;
			case GameManager g: shows.Add ($"nowSave {g.nowSave} debt {g.getDebt ()} items {g.consumeItem} level {g.myLevel} clearFlag {g.clearFlag}"); break;
			case Transform t:
				// Transforms at the origin with unit scale add nothing, keeping the listing short.
				if (t.position != Vector3.zero) shows.Add ("position " + t.position);
				if (t.localScale != new Vector3 (1, 1, 1)) shows.Add ("scale " + t.localScale);
				break;
			}
		Console.WriteLine (o.name + (shows.Count > 0 ? ": " + string.Join (", ", shows) : ""));
	}
}
