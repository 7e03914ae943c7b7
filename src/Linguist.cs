public enum LanguageUID { KOREAN, ENGLISH }

// The language the letters are shown in (csData.Awake sets it).
public class Linguist {
	static Linguist inst;
	public static Linguist Inst {
		get {
			if(inst == null) {
				inst = new Linguist();
			}
			return inst;
		}
	}

	public LanguageUID currentLanguage;

	public void SetLanguage(LanguageUID id) {
		currentLanguage = id;
	}
}
