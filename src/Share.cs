using UnityEngine;
using UnityEngine.UI;

public class Share : MonoBehaviour {

	//Address of the tweet intent
	private const string Address = "http://twitter.com/intent/tweet";
	//Caption
	private string Caption;
	//App Id
	private string AppID = "YOUR_FACEBOOK_APP_ID";
	//Link of your application
	private string Link = "https://play.google.com/store/apps/details?id=com.GalvaZa.Iphone6Killer";
	//Link of the picture
	private string Picture = "http://s17.postimg.org/65buisixb/Apple_Dead.png";
	//Name of your application
	private string Name = "Iphone6 Killer";
	//Description of your application
	private string Description = "Protects the Earth from Iphones !";

	//Share on Facebook
	public void FacebookShare()
	{
		//Caption that will be shared
		Caption = "My best score in Iphone6 Killer is " + PlayerPrefs.GetInt("bestScoreNormal") + "! Can you do better?";
		// The caption uses the stored best score, which reads as 0 if it was never saved.
		Application.OpenURL ("https://www.facebook.com/dialog/feed?app_id="+AppID+"&link="+Link + "&picture="+Picture + "&name="+ SpaceHere(Name) + "&caption="+ SpaceHere(Caption) + "&description="+ SpaceHere(Description) + "&redirect_uri=https://facebook.com/");
	}

	//Method to replace the spaces with %20
	private string SpaceHere(string val)
	{
		// Only spaces are encoded: "My best score" becomes "My%20best%20score", and all other
		// characters pass through unchanged.
		return val.Replace(" ", "%20");
	}
}
