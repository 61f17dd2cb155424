/*
 * Handles the player's 2D trigger contacts. A deadline or the ground spawns an electric effect and
 * ends the game. Any other object is scored once per object, gets a random explosion and is
 * shattered into pieces, and its name then picks extra handling for the right wall, pickups or
 * power-ups. Start must run before any trigger, since the score text component is looked up there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IGPlayerCollision : MonoBehaviour {
    private int _layer;

    public GameObject[] explosions;

    public string[] complain;
    public GameObject _scorePanel;
    private EasyFontTextMesh _tm;
    private int score;
    /// <summary>
    /// Keys are instance IDs of the hit object's parent, or of the object itself when it has none,
    /// so several colliders under one parent add a single point.
    /// </summary>
    private IDictionary<int, int> pipelist = new Dictionary<int, int>();  

    void Start () {
	    _scorePanel = GameObject.Find("_Score_Panel");
	    _tm = _scorePanel.GetComponent<EasyFontTextMesh>();
        _layer = LayerMask.NameToLayer("Explosion");
    }

    void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    void OnTriggerEnter2D(Collider2D col){

		if (col.collider2D.name == "deadline_top" ||
			col.collider2D.name == "deadline_bottom" ||
			col.collider2D.name == "deadline" ||
			col.collider2D.name == "ground") {  
		     
			// The ground stays, while deadline objects are removed.
			if (col.collider2D.name != "ground") {
                Destroy (col.gameObject);
			}
			GameObject cloneElectric = IGState.loadObject("CFXM_ElectricGround");
			// The player stops being a trigger and gets gravity 10 only when the effect loads, but
			// Gameover is called either way.
			if (cloneElectric) {
                if (col.collider2D.transform.parent) {
                    cloneElectric.transform.position = col.collider2D.transform.parent.transform.position;
                }
                else {
                    cloneElectric.transform.position = col.collider2D.transform.position;
                }
				IGState.Status = PlayingStatus.gameOver;
				collider2D.isTrigger = false;
				rigidbody2D.gravityScale = 10;
			}
		    IGManager.Instance.Gameover();   
			return;
		}

	    var id = 0;
        if (col.collider2D.transform.parent) {
            id=col.collider2D.transform.parent.GetInstanceID();
        } else {
	        id=col.collider2D.transform.GetInstanceID();
        }

        // The hit sound plays only on first contact with an id; repeat contacts still rewrite the
        // same count.
        if (!pipelist.ContainsKey(id)) {
	        pipelist.Add(id,id);
            IGManager.Instance._AudioPlay("hit");
        }
        _tm.Text = string.Format("score:{0}", pipelist.Count);
        IGState._gameScore = pipelist.Count;

        Vector3 pos = col.collider2D.transform.position;
        var cloneExplosion = (GameObject)Instantiate(explosions[Random.Range(0, explosions.Length)], pos, Quaternion.identity);
        Destroy(cloneExplosion, 2f);
        col.collider2D.gameObject.AddComponent<Rigidbody2D>();
        SpriteSlicer2D.ShatterSprite (col.collider2D.gameObject, 3000);
	    switch(col.collider2D.name)
	    {
	        case "_WALL_RIGHT":
	            // Drag 10 slows the player, and disabling its collider stops further trigger
	            // calls.
	            rigidbody2D.drag = 10;
	            IGManager.Instance.Gameover();
	            collider2D.enabled = false;
	            Destroy(col.gameObject);

	            print("IGState.Status = PlayingStatus.gameOver IGState.Status = PlayingStatus.gameOver IGState.Status = PlayingStatus.gameOver ");
                break;

            case "_gold":
	            IGState.gainRubies();
	            Destroy(col.gameObject);
	            break;

            // Gold and small rubies both call gainRubies.
            case "_ruby_red_small":
                IGState.gainRubies();
	            Destroy(col.gameObject);
	            break;

            case "_BOMB":
            case "_EARTHQUAKE":
            case "_ENIGAM":
            case "_FREEZE":
            case "_HEALTH":
            case "_MEGAHEALTH":
            case "_SUPER":
            case "_SUPERTURBO":
            case "_TURBO":
            case "_ULTRABOMB":
                Magic(col.collider2D.name);
                Destroy(col.gameObject);
	            break;
	    }
	
    }

    public void Magic(string colName) {
       
    }

	 void OnCollisionEnter2D(Collision2D col){
	

	}
}
