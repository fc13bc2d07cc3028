/*
 * Holds plain data records for localized strings, characters, quests, ratings and weapons, plus a
 * static helper that builds sprites, digit rows and buttons. Text lookups go through one lazily
 * created RecordLocalization. It passes its built-in table to XMLStoreClass.LoadAndSave and uses
 * the returned array when that is non-null, keeping the built-in table as a fallback.
 * ResourceManager keeps materials and atlases in static lists that live until Refresh clears them.
 * createSprite, and everything built on it, takes its material from getMaterial's cache.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable] 
public class RecordLocalization : XMLStoreClass
{
	//========================================//
	//----------    PROPERTIES    ------------//
	//========================================//
	
	private static RecordLocalization record = null;
	
	/// <summary>
	/// Set only after a successful load; if the load returns null it stays null and strs remains
	/// the built-in table.
	/// </summary>
	private StringLocalized[] strsHardcoded;
	/// <summary>
	/// Lookups match either key or English text in array order, and the first match wins. So "for"
	/// hits the entry keyed "for" before "txt_for", which has the same English text.
	/// </summary>
	private StringLocalized[] strs = 
	{
		new StringLocalized(){
			key="for",
			en="for",
			ru="за"
		},
		new StringLocalized(){
			key="cost",
			en="cost",
			ru="цена"
		},
		new StringLocalized(){
			key="time",
			en="time",
			ru="время"
		},
		new StringLocalized(){
			key="mistakes",
			en="mistakes",
			ru="ошибки"
		},
		new StringLocalized(){
			key="missed",
			en="missed",
			ru="пропущено"
		},
		new StringLocalized(){
			key="min",
			en="min",
			ru="мин"
		},
		new StringLocalized(){
			key="sec",
			en="sec",
			ru="сек"
		},
		new StringLocalized(){
			key="no",
			en="no",
			ru="нет"
		},
		new StringLocalized(){
			key="locked",
			en="locked",
			ru="закрыто"
		},
		new StringLocalized(){
			key="full-version",
			en="FULL\nVERSION\nONLY",
			ru="ДОСТУПНО\nВ ПОЛНОЙ\nВЕРСИИ"
		},
		new StringLocalized(){
			key="missing-coins",
			en="YOU MISSING # COINS",
			ru="ВАМ НЕ ХВАТАЕТ # МОНЕТ"
		},
		new StringLocalized(){
			key="txt_for",
			en="for",
			ru="за"
		},
		new StringLocalized(){
			key="TXT_CONTINUE",
			en="CONTINUE",
			ru="ПРОДОЛЖИТЬ"
		},
		new StringLocalized(){
			key="txt_after_ads",
			en="after ads video",
			ru="после видео-рекламы"
		},
		new StringLocalized(){
			key="TXT_BUY",
			en="PURCHASE",
			ru="КУПИТЬ"
		},
		new StringLocalized(){
			key="txt_full_version_a",
			en="full version",
			ru="полную версию"
		},
		new StringLocalized(){
			key="TXT_RESTORE",
			en="RESTORE PURCHASE",
			ru="ВОССТАНОВИТЬ ПОКУПКУ"
		},
		new StringLocalized(){
			key="txt_award",
			en="award",
			ru="награда"
		},
		new StringLocalized(){
			key="TXT_WIN",
			en="GREAT!",
			ru="ОТЛИЧНО!"
		},
		new StringLocalized(){
			key="TXT_ATTANTION",
			en="ATTANTION!",
			ru="ВНИМАНИЕ!"
		},
		new StringLocalized(){
			key="txt_must_purchase",
			en="You should purchase FULL VERSIONS to continue!",
			ru="Чтобы продолжить игру, Вам необходимо купить полную версию игры!"
		},
		new StringLocalized(){
			key="txt_please_purchase",
			en="Remember, that purchasing full version you don't only get access to the all resources but also rewards the developers for they work.\nTHANK YOU.",
			ru="Дорогой друг! Покупая полную версию игры, вы не только получаете доступ ко всем уровням, но и благодарите разработчиков за работу.\nСПАСИБО!"
		},
		new StringLocalized(){
			key=ItemID.HOOK.ToString(),
			en="Hook to hang something",
			ru="Карабин от ошейника, за который можно что-нибудь подвесить"
		},
		new StringLocalized(){
			key=ItemID.BUCKET.ToString(),
			en="Empty bucket for a water",
			ru="Пустое ведро для воды"
		},
		new StringLocalized(){
			key=ItemID.BUCKET_WATER.ToString(),
			en="Bucket with a water",
			ru="Ведро с водой"
		},
		new StringLocalized(){
			key=ItemID.BUCKET_WATER_HOOK.ToString(),
			en="Bucket with a water on hook. You can hang it on something",
			ru="Ведро с водой на крючке можно на что-нибудь подвесить"
		},
		new StringLocalized(){
			key=ItemID.NEWSPAPER.ToString(),
			en="Newspaper",
			ru="Газета. Она такая тонкая, что её можно просунуть в любую щель"
		},
		new StringLocalized(){
			key=ItemID.LAMP.ToString(),
			en="Base lamp",
			ru="Обычная лампа"
		},
		new StringLocalized(){
			key=ItemID.LAMP_GHOST.ToString(),
			en="Lamp to dispel ghosts",
			ru="Лампа для развеяния призраков"
		}
	};
	
	//========================================//
	//------------    METHODS    ---------------//
	//========================================//
	
	public RecordLocalization() // constructor
	{
		// The cast assumes LoadAndSave returns a StringLocalized array or null; any other type
		// throws InvalidCastException here.
		StringLocalized[] localized = (StringLocalized[])XMLStoreClass.LoadAndSave(strs, FileName()); 
		if(localized!=null)
		{
			// Keeping the built-in table lets keys absent from the loaded file still resolve.
			strsHardcoded = strs;
			strs = localized;
		}
	}



	private string FileName()
	{
		return "0-localizations.xml";	
	}
	
	/// <summary>
	/// Scans the loaded table, then the built-in one, matching key or English text. An unknown
	/// input gives a new object with key, en and ru all equal to it, so the result is never null.
	/// With the built-in table, "TXT_BUY" and "PURCHASE" both return the same entry, while "xyz"
	/// returns "xyz" in every language.
	/// </summary>
	public static StringLocalized getStringLoc(string strKey)
	{
		if(record == null) record = new RecordLocalization();
		if(record.strs!=null)
		{
			foreach(StringLocalized s in record.strs)
			{
				if(s.key==strKey || s.en==strKey)return s;
			}
		}
		if(record.strsHardcoded!=null)
		{
			foreach(StringLocalized s in record.strsHardcoded)
			{
				if(s.key==strKey || s.en==strKey)return s;
			}
		}
		return new StringLocalized(){key = strKey, en=strKey, ru=strKey};
	}	
}

[System.Serializable]
public class RecordPerson
{
	public enum Type { UNKNOWN, TARGET, MONSTER }

	public string id;
	public StringLocalized name;
	public string visual;
	public Type type; 

	public StringLocalized action;
}
public class RecordQuest
{
	public string id, scene_name, screen_name;
	public float time_cooper, time_silver, time_gold;
	public StringLocalized text_title, text_task, text_result;
	public float helpDelay;
	public int helpCost;
	public float time_help;
	public RecordAward award;

	/// <summary>
	/// Falls back to scene_name when screen_name is null or empty; for example, "" with scene
	/// "level3" gives "level3".
	/// </summary>
	public string GetScreenName()
	{
		if(screen_name != null && screen_name.Length > 0)
		{
			return screen_name;
		}
		return scene_name;
	}

	/// <summary>
	/// Uses time_help only when it is positive. With time_help 0 or negative and time_cooper 90,
	/// the result is 90.
	/// </summary>
	public float GetHelpRemindTime()
	{
		if(time_help > 0f)
		{
			return time_help;
		}
		return time_cooper;
	}

	public override string ToString()
	{
		return "[id=" + id + ", scene_name=" + scene_name + "]";
	}
}

public class RecordRating
{
	public string visual;
	public StringLocalized name;
	public string achievementId;
	public long score;
	public int stars;
	public int scenes;

	/// <summary>
	/// A male account gets "-MAN" appended, so "hero" becomes "hero-MAN"; any other value returns
	/// visual unchanged.
	/// </summary>
	public string GetSkin()
	{
		string gender = string.Empty;
		if(ACCOUNT.GetSex() == RecordAccount.SEX.MALE)
		{
			gender = "-MAN";
		}
		return visual + gender;
	}

	public string ToString()
	{
		return "RecordRating[ "
			+ "visual=" + visual
			+ ", name=" + name.getString()
			+ ", scenes=" + scenes.ToString() 
			+ ", stars=" + stars.ToString() 
			+ ", score=" + score.ToString() + "]";
	}
}
[System.Serializable] 
public class RecordWeapon
{
	public enum WeaponType { FINDER, SOLVER, TIMER }

	public string id;
	public string visual;
	public WeaponType type;
	public float add_time;
	public int require_arena_n;

}

public class ResourceManager : MonoBehaviour 
{
	/// <summary>
	/// Static caches shared across scenes; after Refresh nulls them, the next lookup starts a fresh
	/// list.
	/// </summary>
	private static ArrayList matList = null;
	private static ArrayList atlasList;
	
	public static void Refresh()
	{
		if(matList != null)matList.Clear();
		matList = null;
		if ( atlasList != null ) atlasList.Clear ();
		atlasList = null;
	}
	/// <summary>
	/// No early exit, so among duplicates the last match wins. A miss creates, initializes and
	/// caches a new TextureMapPlist.
	/// </summary>
	public static TextureMapPlist getAtlas(string atlasName)
	{
		TextureMapPlist ret = null;
		if (atlasList != null) 
		{
			for (int i = 0; i < atlasList.Count; i++) 
			{
				TextureMapPlist t = atlasList [i] as TextureMapPlist;
				if (t != null && t.getPlistFileName () == atlasName) ret = t;
			}		
			
		}
		if (ret == null) 
		{
			ret = new TextureMapPlist ();
			ret.init (atlasName);
			if (atlasList == null)
				atlasList = new ArrayList ();
			atlasList.Add (ret);
		}
		return ret;
	}
	public static Material getMaterial(string matName)
	{
		Material mat = null;
		if (matList != null) {
			for (int i = 0; i < matList.Count; i++) {
				Material m = matList [i] as Material;
				if (m != null && m.name == matName)
					mat = m;
			
			}	
			
		}
		
		if (mat == null) {
				// Names without a slash are loaded from materials/: "interface" becomes
				// materials/interface, while "fx/smoke" is used as given.
				string folder = "materials/";
				if(matName.Split(new char[]{'/'}).Length > 1)folder = string.Empty;
			
				// Resources.Load returns null for a missing asset. That null is cached, but the m
				// != null check skips it, so a later call loads again.
				mat = Resources.Load (folder + matName) as Material;
			if(matList == null)matList = new ArrayList();
			matList.Add(mat);
		}
		return mat;
	}
	
	public static GameObject createSprite(string matName, string picName, string objName)
	{
		int inst_id = UnityEngine.Random.Range(0, 1000);
		GameObject spr = new GameObject();
		if(objName != null)
			spr.name = objName;
		else
			spr.name = "SPR-" + picName + "-" + inst_id;
		
		Material mat = getMaterial(matName);
		
		string[] picNameSplit = picName.Split(new char[]{'.'});
		// A name with no dot gets ".png" added, so "num-5" becomes "num-5.png".
		if(picNameSplit.Length<2)picName += ".png";
		
		spr.AddComponent<MeshRenderer>();
		spr.AddComponent<MeshFilter>();
		spr.GetComponent<Renderer>().sharedMaterial = mat;
		
		spr.AddComponent<SpriteTextureMap2D>();
		SpriteTextureMap2D spr_tm = spr.GetComponent<SpriteTextureMap2D>();
		
		spr_tm.setPictureName(picName);
		return spr;
	}
	public static GameObject createSprite(string matName, string picName)
	{
		return createSprite(matName, picName, null);
	}
	
	public static GameObject createNumberSpr(int n)
	{
		return createNumberSprExtra(n, "num-");
	}

	public static GameObject createNumberSpriteWhite(int n)
	{
		return createNumberSprExtra(n, "numWhite-");
	}
	public static GameObject createNumberSpriteBrown(int n)
	{
		return createNumberSprExtra(n, "numBrown-");
	}
	/// <summary>
	/// Creates one sprite per decimal digit, least significant first. Each new digit becomes the
	/// parent of the previous one, which is placed one sprite-width to its right. The root returned
	/// is the most significant digit. For n = 42: i=0 gives k=10 and digit 2; i=1 gives digit
	/// floor(42/10)=4. So "4" is returned with "2" as its child, and the loop stops since 42 &lt;
	/// 100. Negative n creates nothing and returns null.
	/// </summary>
	protected static GameObject createNumberSprExtra(int n, string prefix)
	{
		GameObject first = null;
		Vector3 step = new Vector3(1f, 0f, 0f);
		// Zero needs its own branch because the loop test 0 >= 10^0 fails at once.
		if(n == 0)
		{
			first = ResourceManager.createSprite("interface", prefix + "0");
		}
		else
			for (int i = 0; n >= Mathf.Pow(10.0f, i); i++)
			{
				float k = Mathf.Pow(10.0f, i + 1);
				float x = Mathf.Floor((n - Mathf.Floor(n / k) * k) / Mathf.Pow(10.0f, i));
				GameObject spr = ResourceManager.createSprite("interface", prefix + x.ToString());
				if (first != null)
				{
					// The width is measured on the new, more significant digit, so the lower digit
					// sits just past its right edge.
					first.transform.position = spr.transform.position + step * PUBLIC.getSpriteSize(spr).x;
					first.transform.parent = spr.transform;
				}
				first = spr;
			}
		return first;
	}

	public static SpriteNumber2D createSpriteNumber2D(int n, string skinPrefix)
	{
		GameObject sprNum = new GameObject();
		sprNum.AddComponent<SpriteNumber2D>();
		SpriteNumber2D snum = sprNum.GetComponent<SpriteNumber2D>();
		snum.setPrefixName(skinPrefix);
		snum.setValue(n);
		return snum;
	}
	
	public static GameObject createButton(string matName, string picName, string onTapMessage)
	{
		GameObject btn = createSprite(matName, picName);
		if(btn != null)
		{
			btn.AddComponent<BoxCollider>();
			btn.AddComponent<TouchObject>();
			TouchObject to = btn.GetComponent<TouchObject>();
			to.onTapMessage = onTapMessage;
		}
		return btn;
	}
	
	
}
