// The purchase screen and the download screen, and the ad servers' addresses. The ad settings (BANNER) and the
// house ads (BannerMy) are fetched through WWW from addresses that point here at the folder Resources/ads.
using System.IO;
using UnityEngine;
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
		UIButton("button-buy", root.transform, Vector3.zero, root, "OnBuy");
		scene.buttonAds = UIButton("button-ads", root.transform, Vector3.zero, root, "OnAds");
		scene.buttonRestore = UIButton("button-restore", root.transform, Vector3.zero, root, "OnRestore");
		UIButton("button-close", root.transform, Vector3.zero, root, "OnClose");
		root.SetActive(true);
	}

	// The download screen: DownloadObbExample looks nothing up.
	static void BuildDownload()
	{
		Add(SCENE.SCENE_DOWNLOAD, null, Vector3.zero).AddComponent<DownloadObbExample>();
	}
}
