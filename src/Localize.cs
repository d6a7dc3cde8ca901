/// <summary>
/// The game's texts: 0 and 1 frame the score in the share message, 2 the best prefix, 3 the new best line,
/// 5 the last prefix, 8 and 9 frame the unit's name in the unit share message; 4, 6 and 7 are unused.
/// </summary>
public class Localize {

	public static LocalizeData[] LocalizeData_static = {
		new LocalizeData ("I crossed "),
		new LocalizeData (" bridges! Can you beat me? "),
		new LocalizeData ("BEST "),
		new LocalizeData ("NEW BEST!"),
		new LocalizeData (""),
		new LocalizeData ("LAST "),
		new LocalizeData (""),
		new LocalizeData (""),
		new LocalizeData ("I unlocked "),
		new LocalizeData ("! Come and run with me. ")
	};
}

public class LocalizeData {

	string text;

	public LocalizeData (string _text)
	{
		text = _text;
	}

	public string GetLocalizeString ()
	{
		return text;
	}
}
