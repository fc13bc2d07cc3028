// The purchase screen and the download screen, and the ad servers' addresses. The ad settings (BANNER) and the
// house ads (BannerMy) are fetched through WWW from addresses that point here at the folder Resources/ads.
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string ADS_HOUSE_URL = "https://www.fenvanex.example/data-apps/";

	public static void RegisterPurchase()
	{
		Engine.RegisterScene(SCENE.SCENE_PURCHASE, BuildPurchase);
		Engine.RegisterScene(SCENE.SCENE_DOWNLOAD, BuildDownload);
		string ads = Path.Combine(Engine.ResourcesPath, "ads");
		WWW.Map(BANNER.XmlUrl, ads);
		WWW.Map(ADS_HOUSE_URL, ads);
	}

	// ScenePurchase with its camera, the price text and the buttons the scene file wires to its methods.
	static void BuildPurchase()
	{
		GameObject root = Add(SCENE.SCENE_PURCHASE, null, Vector3.zero);
		root.SetActive(false);
		Camera("Main Camera", root.transform, new Vector3(0, 0, -10));
		ScenePurchase scene = root.AddComponent<ScenePurchase>();
		scene.text_cost = Text<Text>("text-cost", root.transform, Vector3.zero);
		SceneButton.Add("button-buy", root, "OnBuy");
		scene.buttonAds = SceneButton.Add("button-ads", root, "OnAds");
		scene.buttonRestore = SceneButton.Add("button-restore", root, "OnRestore");
		SceneButton.Add("button-close", root, "OnClose");
		root.SetActive(true);
	}

	// The download screen: DownloadObbExample looks nothing up.
	static void BuildDownload()
	{
		Add(SCENE.SCENE_DOWNLOAD, null, Vector3.zero).AddComponent<DownloadObbExample>();
	}
}

// A scene file's uGUI button: a click calls the named method of the target (a persistent onClick listener).
public class SceneButton : MonoBehaviour, IPointerClickHandler
{
	public GameObject target;
	public string method;

	public static GameObject Add(string name, GameObject target, string method)
	{
		SceneButton b = Scenes.Add(name, target.transform, Vector3.zero).AddComponent<SceneButton>();
		b.target = target;
		b.method = method;
		return b.gameObject;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		target.SendMessage(method);
	}
}
