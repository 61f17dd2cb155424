/*
 * Sets up the player's vehicle when the scene starts: wheels, body sprite, jet engine and starting
 * bomb, and it can later blow the vehicle apart. Start looks up the tagged parts, resets the
 * stored health, armor and jet levels to zero, then calls the setup steps in a fixed order.
 * Sprites and prefabs are loaded from Resources paths built from numbers such as the wheel index,
 * armor level and bomb id. The bomb and body choices come from the IGPlayerEquipage singleton, so
 * they depend on the values Start resets first.
 */
using UnityEngine;

public class IGPlayerEquipageManager : MonoBehaviour {
    private static IGPlayerEquipageManager _igInstance;

    /// <summary>
    /// Looks up the scene object on first access and caches it; if none exists, the result is null
    /// and the search runs again on the next access.
    /// </summary>
    public static IGPlayerEquipageManager Instance {
        get {
            if (_igInstance == null) {
                _igInstance = FindObjectOfType(typeof(IGPlayerEquipageManager)) as IGPlayerEquipageManager;
            }
            return _igInstance;
        }
    }

    private GameObject _body;
    private GameObject _wheelBack;
    private GameObject _wheelFront;
    private GameObject _Player;
    private GameObject _playerJet;
    private GameObject _playerPipe;
    private IGHealthState _healthstate;

    private IGBombs _bomb;

    /// <summary>
    /// Jet engine index passed to setJetEngine in Start; only values 2 to 7 replace the jet.
    /// </summary>
    public int i = 3;

    void Start() {
        // Clears every saved PlayerPrefs key before anything reads stored state.
        PlayerPrefs.DeleteAll();

        _Player                 = IGState.getPlayer();
        
        // The wheel lookups must come before setWheel, which reads both wheels without checking
        // for null.
        _wheelBack      = GameObject.FindWithTag("PlayerWheelBack");
        _wheelFront     = GameObject.FindWithTag("PlayerWheelFront");
        _playerJet           = GameObject.FindWithTag("PlayerJet");
        _playerPipe           = GameObject.FindWithTag("PlayerPipe");
        // Resets these values before setBody builds its sprite path from health and armor level.
        IGPlayerEquipage.Instance.set_player_health(0);
        IGPlayerEquipage.Instance.set_upgrades_armorlevel(0);
        IGPlayerEquipage.Instance.set_upgrades_jetlevel(0);

        setWheel(6);
        setBody();
        setJetEngine(i);
        set_defaultbomb();
        set_defaultbombs_ui();

        print(" _IGPlayerConfig start ");
        
    }

    /// <summary>
    /// Picks the highest-numbered bomb the equipage reports as owned, checking 5 down to 1; if none
    /// is owned, it falls back to bombs0_default.
    /// </summary>
    private void set_defaultbomb() {
        if (IGPlayerEquipage.Instance.get_bomb5_embBomb()) {
            _bomb = IGPlayerEquipage.Instance.bombs5_embBomb;
        }
        else if (IGPlayerEquipage.Instance.get_bomb4_clusterBomb()) {
            _bomb = IGPlayerEquipage.Instance.bombs4_clusterBomb;
        } else if (IGPlayerEquipage.Instance.get_bomb3_heBomb()) {
            _bomb = IGPlayerEquipage.Instance.bombs3_heBomb;
        } else if (IGPlayerEquipage.Instance.get_bomb2_fragBomb()) {
            _bomb = IGPlayerEquipage.Instance.bombs2_fragBomb;
        } 
        else if(IGPlayerEquipage.Instance.get_bombs_bomb()) {
            _bomb = IGPlayerEquipage.Instance.bombs1_bomb;
        }
        else {
            _bomb = IGPlayerEquipage.Instance.bombs0_default;        
        }
    }
    /// <summary>
    /// Replaces the placeholder "bomb_ui" object with the prefab for the chosen bomb, placed under
    /// the same parent at the same position.
    /// </summary>
    private void set_defaultbombs_ui() {
        print(" _bomb._id = " + (_bomb != null ? _bomb._id.ToString() : "null"));
        GameObject _bomb_ui = GameObject.Find("bomb_ui");
        if (_bomb_ui == null) {
            return;
        }
        if (_bomb == null) {
            _bomb_ui.SetActive(false);
            print(" set_defaultbombs_ui = null ");
            return;
        }
        SpriteRenderer sprender = _bomb_ui.GetComponent<SpriteRenderer>();
        // Only ids 0 to 5 have a prefab; any other id leaves the placeholder in place.
        if (_bomb._id == 0 || _bomb._id == 1 
                || _bomb._id == 2 || _bomb._id == 3 
                || _bomb._id == 4 || _bomb._id == 5) {
            GameObject o = IGState.loadObject(string.Format("_BOMB/BOMB{0}", _bomb._id));
            if (o) {
                o.name = string.Format("BOMB{0}", _bomb._id);
                o.tag = "BombUI";
                o.transform.parent = _bomb_ui.transform.parent;
                TextMesh tm = o.GetComponentInChildren<TextMesh>();
                if (tm) {
                    // Shows a count of "0".
                    tm.text = 0 + string.Empty;
                }
                o.transform.position = _bomb_ui.transform.position;
                // The placeholder is removed only if the prefab loaded.
                Destroy(_bomb_ui);
            }
        }        
    }

    private void setJetEngine(int i) {
        if (_playerJet == null) {
            return;
        }
        // Outside 2..7 the jet that is already in the scene stays; e.g. i = 3 loads
        // "_PLAYER/_JET/_JET3".
        if (i < 2 || i > 7) {
            return;
        }
        GameObject jet = (GameObject)Instantiate(Resources.Load(string.Format("_PLAYER/_JET/_JET{0}", i)));
        if (jet) {
            jet.tag = "PlayerJet";
            jet.transform.parent = _playerJet.transform.parent;
            // The new jet goes under the old jet's parent, 5 units to the left in local space.
            jet.transform.localPosition = new Vector3(-5f, 0f);
            Destroy(_playerJet);
        }
    }

      private void setWheel(int i) {
        // Both wheels grow with the index; e.g. i = 6 gives radius 1.5 + 0.75 = 2.25 and anchor y
        // -2.5 - 0.8 = -3.3.
        float wr = 1.5f + 0.15f*(i - 1);
        float wa = -2.5f - 0.16f*(i - 1);
        Sprite sp = Resources.Load<Sprite>(string.Format("_PLAYER/_WHEEL/__WHEEL{0}", i));

        SpriteRenderer spf = _wheelFront.GetComponent<SpriteRenderer>(); 
        spf.sprite = sp;
        CircleCollider2D cf = _wheelFront.GetComponent<CircleCollider2D>(); 
        cf.radius = wr;
        HingeJoint2D hf = _wheelFront.GetComponent<HingeJoint2D>(); 
        // The front wheel hangs at x = 4 and the back wheel at x = -4, both at the same height.
        hf.connectedAnchor = new Vector2(4, wa);

        SpriteRenderer spb = _wheelBack.GetComponent<SpriteRenderer>(); 
        spb.sprite = sp;
        CircleCollider2D cb = _wheelBack.GetComponent<CircleCollider2D>(); 
        cb.radius = wr;
        HingeJoint2D hb = _wheelBack.GetComponent<HingeJoint2D>(); 
        hb.connectedAnchor = new Vector2(-4, wa);
    }

    public void DestoryPlayer () {
        // Removing the hinges and detaching the children lets the parts survive when _Player is
        // destroyed and move on their own.
        HingeJoint2D[] hinges = _Player.GetComponentsInChildren<HingeJoint2D>();
        for (int i = 0; i < hinges.Length; i++ ) {
            Destroy(hinges[i]);
        }
        _Player.transform.DetachChildren();

        _wheelBack.transform.parent  = null;
        _wheelFront.transform.parent = null;

        HingeJoint2D hf = _wheelFront.GetComponent<HingeJoint2D>();
        if (hf) {
            Destroy(hf);
        }

        HingeJoint2D hb = _wheelBack.GetComponent<HingeJoint2D>();
        if (hb) {
            Destroy(hb);
        }

        // Each wheel is broken into pieces with SpriteSlicer2D.
        SpriteSlicer2D.ExplodeSprite(_wheelBack, 2, 300);
        SpriteSlicer2D.ExplodeSprite(_wheelFront, 2, 300);
        _Player.rigidbody2D.collider2D.enabled = false;

        GameObject[] BodyPieces = GameObject.FindGameObjectsWithTag("PlayerBodyDestory");
        System.Random rd = new System.Random();

        for (int i = 0; i < BodyPieces.Length; i++) {
            print("++++++" + BodyPieces[i].name);
            SpriteRenderer sp = BodyPieces[i].GetComponent<SpriteRenderer>();
            // These pieces are hidden until now; each one is shown and given its own Rigidbody2D.
            sp.enabled = true;
            Rigidbody2D rb = BodyPieces[i].AddComponent<Rigidbody2D>();
            // The push direction has x from -1 to 0.99 and y from 0 to 0.99, scaled by 3000; e.g.
            // draws of 50 and 20 give a force of (1500, 600).
            rb.AddForceAtPosition(new Vector2((float)rd.Next(-100, 100) / 100, (float)rd.Next(0, 100) / 100) * 3000, BodyPieces[i].transform.position);
        }

        GameObject body = GameObject.FindWithTag("PlayerBody");

        Destroy(body);

        Destroy(_Player);

        GameObject Explosion = (GameObject)Instantiate(Resources.Load("FX Explosion Fireball Upward Medium Ver 2"));
        // Unity's Destroy takes effect at the end of the frame, so _Player's position can still be
        // read here.
        Explosion.transform.position = _Player.transform.position;
     
    }

    public void setBomb() {
        
    }

    public void setBody() {
        int player_health = IGPlayerEquipage.Instance.get_player_health();
        Upgrades armor = IGPlayerEquipage.Instance.getArmor();

       _body   =  GameObject.FindWithTag("PlayerBody");
      
        // The sprite name joins armor level and health; e.g. level 0 and health 0 load "body00".
        string spf = string.Format("_PLAYER/_BODY_SPRITE/body{0}{1}", armor._level, player_health);
       Sprite sp = Resources.Load<Sprite>(spf);
        // If the tagged body or its sprite is missing, the current sprite stays.
        if (_body && sp) {
            SpriteRenderer spr   = _body.GetComponent<SpriteRenderer>();
            spr.sprite = sp;
        }    
    }


    void Update() {

    }
}
