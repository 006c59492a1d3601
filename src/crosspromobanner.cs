/*
 * Hides its children, fetches a JSON ad description, then shows them again. A click opens the Play
 * Store page for the received package name and logs the visit through crosspromo. close destroys
 * the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class crosspromobanner : MonoBehaviour {
	
	private AdModel model;
	
	void Start () {
	
		setKids(false);
		StartCoroutine(LoadPost());
	
	}
	
	IEnumerator LoadPost()
    {
		WWW www = new WWW("https://promo-banner.example/scrape/data"); 
        yield return www;
        model =JsonUtility.FromJson<AdModel>(www.text);
		
		// The children reappear only after the download and the parse have both returned.
		setKids(true);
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
		// model stays null until the download finishes, so an earlier click only logs the event.
		if(model!=null && model.pakagenname.Length>0)
			Application.OpenURL("https://play.google.com/store/apps/details?id="+model.pakagenname);
		crosspromo adme = new crosspromo();
		adme.LogEvent("visit app from banner");
	}
	private class AdModel
	{
		
		public int bit =0;
		public string url = string.Empty; 
		public string pakagenname = string.Empty; 
	}
	
}
