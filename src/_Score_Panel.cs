/*
 * Writes the player's golden and rubies counts from IGState into up to two labels each, once in
 * Start and again whenever setGolden or setRubies is called. Each value goes to an
 * EasyFontTextMesh on one named object and to a plain TextMesh on a second, and either object may
 * be absent.
 */
using UnityEngine;

public class _Score_Panel : MonoBehaviour
{
    GameObject _lable1;

	// Use this for initialization
	void Start () {
	 
        setGolden();
         
        setRubies();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Skips any label whose object or component is missing, so a scene may have either label, both
    /// or neither.
    /// </summary>
    public void setGolden()
    {
        int _golden = IGState.getGolden();


         GameObject goItem = GameObject.Find("_Score_Panel_golden");
         GameObject goItem2 = GameObject.Find("_Score_Panel_golden2");
         if (goItem)
         {
             EasyFontTextMesh _lable1 = goItem.GetComponent<EasyFontTextMesh>();
             if (_lable1)
             {
                 // Appending string.Empty turns the int into its decimal text, so 1250 becomes
                 // "1250".
                 _lable1.Text = _golden + string.Empty;
             }
         }

         if (goItem2)
         {
             TextMesh _lable1 = goItem2.GetComponent<TextMesh>();
             if (_lable1)
             {
                 _lable1.text = _golden + string.Empty;
             }
         }
    }

    /// <summary>
    /// Works like setGolden, but uses the rubies count and the _rubies object names.
    /// </summary>
    public void setRubies()
    {
        int _score = IGState.getRubies();
         GameObject goItem = GameObject.Find("_Score_Panel_rubies");
         GameObject goItem2 = GameObject.Find("_Score_Panel_rubies2");
         if (goItem)
         {
             EasyFontTextMesh _lable1 = goItem.GetComponent<EasyFontTextMesh>();
             if (_lable1)
             {
                 _lable1.Text = _score + string.Empty;

             }
         }

         if (goItem2)
         {
             TextMesh _lable1 = goItem2.GetComponent<TextMesh>();
             if (_lable1)
             {
                 _lable1.text = _score + string.Empty;
             }
         }
    }
}
