/*
 * Works like the small banner, but after parsing it also downloads the image at the model's url
 * and sets it as the button's sprite. The children are shown without waiting for that image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class crosspromobannerbig : MonoBehaviour {
	
	public Button button;
	private AdModel model;
	// Use this for initialization
	void Start()
	{
		setKids(false);
		StartCoroutine(LoadPost());
	}
	
	IEnumerator LoadPost()
    {
		WWW www = new WWW("https://promo-banner-big.example/scrape/data"); 
        yield return www;
        model =JsonUtility.FromJson<AdModel>(www.text);
		// This runs as a separate coroutine, so setKids executes at once. The button keeps its
		// previous sprite until the image arrives.
		StartCoroutine(showbuttonimage());
		setKids(true);
    }
	
	
	private IEnumerator showbuttonimage()
	{
	
		
		using (WWW www = new WWW(model.url))
		{
			yield return www;
			Image renderer = button.GetComponent<Image>();
	
			// The rect covers the whole downloaded texture, and the pivot (0,0) is its bottom-left
			// corner.
			renderer.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0));
		}
		
	}
	
	
	void setKids(bool status)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            if (go!=null)
            {
                go.SetActive(status);
            }
        }
    }
	
	public void close()
    {
        Destroy(gameObject);
    }
	
	public void BannerClick()
	{
		// As in the small banner, a click before the data arrives only logs the event.
		if(model!=null && model.pakagenname.Length>0)
			Application.OpenURL("https://play.google.com/store/apps/details?id="+model.pakagenname);
		crosspromo adme = new crosspromo();
		
		adme.LogEvent("visit app from big banner");
	}
	
	private class AdModel
	{
		
		public int bit =0;
		public string url = string.Empty; 
		public string pakagenname = string.Empty; 
	}
}
