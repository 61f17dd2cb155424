/*
 * Shows a speech bubble that fades a randomly tinted sprite and its text in and out, then destroys
 * itself. Start places the sprite and its child mesh on the GUI sorting layer with rising orders
 * taken from the static dialogid counter, so later bubbles draw on top. setMessages sets the text,
 * picks the tint and starts FadeInOut.
 */
using UnityEngine;
using System.Collections;

public class IGSpitDialog : MonoBehaviour {
	
	public GameObject _obj;
	private float r;
	private float g;
	private float b;
	public static int dialogid = 1;
	// Use this for initialization
	void Start () {
		renderer.sortingLayerName = "GUI";
		// The counter is incremented before use, so the first bubble's sprite gets order 2 and its
		// text gets order 3.
		renderer.sortingOrder = ++dialogid;
		MeshRenderer tr = GetComponentInChildren<MeshRenderer>();
		if (tr){
			tr.renderer.sortingLayerName = "GUI";
			tr.renderer.sortingOrder = ++dialogid;
		}
	}
	public void setMessages(string spit)
	{ 
		EasyFontTextMesh tr = GetComponentInChildren<EasyFontTextMesh>();
		
     	tr.Text = spit;
     	
     	var spriteRenderer = GetComponent<SpriteRenderer>();
		r = Random.Range(0.0f, 1.0f);
		g = Random.Range(0.0f, 1.0f);
		b = Random.Range(0.0f, 1.0f);
	
		spriteRenderer.color = new Color(r, g, b, 0);
     	
		StartCoroutine ( FadeInOut() ); 
	}
	private IEnumerator FadeInOut() 
	{ 
	 
		float _fadein = 0f;
		var spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = new Color(r, g, b, _fadein/255);
     	
     	MeshRenderer tr = GetComponentInChildren<MeshRenderer>();
     	if (tr){
     		tr.renderer.materials[0].color = new Color(r, g, b, _fadein/255);;
     	}
     	
     	yield return new WaitForSeconds(2f);
     		
     	// Alpha rises by 5/255 per frame, taking 42 frames to reach 210/255 (about 0.82) after a 2
     	// s delay. It then holds for 1 s and falls over 42 frames back to 0. The text stays white
     	// while sharing the sprite's alpha.
     	while (_fadein<210 )
     	{
		    _fadein += 5f;
		    spriteRenderer.color = new Color(r, g, b, _fadein/255);
		    if (tr){
     			tr.renderer.materials[0].color = new Color(1, 1, 1, _fadein/255);;
     		}
		    yield return 1;
		}
		yield return new  WaitForSeconds(1f);
	    while (_fadein>1 )
	    {
		    _fadein -= 5f;
		    spriteRenderer.color = new Color(r, g, b, _fadein/255);
		    if (tr){
     			tr.renderer.materials[0].color = new Color(1, 1, 1, _fadein/255);;
     		}
		    yield return 1;
		}
			
		Destroy(gameObject);
	    
	}
	// Update is called once per frame
	void Update () {
	
	}
}
