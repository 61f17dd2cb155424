/*
 * Turns queued messages from IGState.SpitList into speech bubbles next to the player, at most one
 * every three seconds. Update moves this object to the player every frame, and because each bubble
 * is parented to it, the bubbles follow the player.
 */
using UnityEngine;
using System.Collections;

public class IGSpitManager : MonoBehaviour {
	
	private GameObject _player;
	// Use this for initialization
	void Start () {
		
		_player = IGState.getPlayer();
		
		StartCoroutine (getSpitMessages() );
	}
	

	private IEnumerator getSpitMessages()
	{
		while (true)
		{
			if (IGState.SpitList.Count>0)
			{
				string spit = IGState.SpitList.Dequeue();
				
				GameObject go = null;
				// Messages shorter than 7 characters use the short prefab and are placed right of
				// centre, at x 10 to 16. Longer ones use the other prefab and go left, at x -20 to
				// -15. Both are placed 20 to 25 units up; the length test at 791 draws the same
				// split.
				if (spit.Length<7){
					go = IGState.loadObject("_SPIT_DIALOG2");
				}else{
					go = IGState.loadObject("_SPIT_DIALOG");
				}
				
				
				if (go){
					go.transform.parent = transform;
					if (spit.Length>6){
						float x = Random.Range(-20f, -15f);
						float y = Random.Range(20f, 25f);
						go.transform.localPosition = new Vector3(x,y,0);
					}else {
						float x = Random.Range(10f, 16f);
						float y = Random.Range(20f, 25f);
						go.transform.localPosition = new Vector3(x,y,0);
					}	
					IGSpitDialog dlg = go.GetComponent<IGSpitDialog>();
					dlg.setMessages(spit);
				
				}
			}
		
			yield return new WaitForSeconds(3);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = _player.transform.position;
		
	}
}
