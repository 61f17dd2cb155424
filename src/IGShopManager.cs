/*
 * Refreshes the shop screen to match what the player owns and can afford. Start and shop_sync both
 * run the upgrade pass and then the bomb pass. Each pass finds scene objects by fixed names, reads
 * ownership and levels from IGPlayerEquipage.Instance and compares prices with
 * IGState.getRubies(). It then swaps sprites loaded from Resources under _SHOP, fades labels and
 * toggles colliders so only affordable entries respond to clicks.
 */
using System;
using UnityEngine;

public class IGShopManager : MonoBehaviour
{	
	/// <summary>
	/// These values are read once in Start and only printed; the sync methods fetch rubies again
	/// each time they run.
	/// </summary>
	int golden;
    int rubies;

    // Use this for initialization
    void Start () {
		golden = IGState.getGolden();
        rubies = IGState.getRubies();
        print(String.Format(" golden ={0},rubies={1} ",golden,rubies));

        IGPlayerEquipage.Instance.test();

        set_upgrades_sync();

        set_bombs_sync();
	}

    /// <summary>
    /// Repeats the Start refresh without reloading the golden and rubies fields.
    /// </summary>
    public void shop_sync()
    {

        set_upgrades_sync();

        set_bombs_sync();
    }

    public void set_armor()
    {
        Upgrades _upgrade = IGPlayerEquipage.Instance.getArmor();
        setUpgradeItems(_upgrade, "armor");
    }

    public void set_wheel()
    {
        Upgrades _upgrade = IGPlayerEquipage.Instance.getWheel();
        setUpgradeItems(_upgrade, "wheel");
    }

    public void set_jet()
    {
        Upgrades _upgrade = IGPlayerEquipage.Instance.getJet();
        setUpgradeItems(_upgrade, "jet");
    }

    public void set_engine()
    {
        Upgrades _upgrade = IGPlayerEquipage.Instance.getEngine();
        setUpgradeItems(_upgrade, "engine");
    }

    /// <summary>
    /// The four upgrade kinds differ only in the Upgrades object fetched and the tag used to build
    /// object and sprite names.
    /// </summary>
    public void set_upgrades_sync()
    {
        set_armor();
        set_wheel();
        set_jet();
        set_engine();
    }

    /// <summary>
    /// set_defaultbomb runs last so its _02 sprite replaces the _01 sprite that set_bombs gave the
    /// same owned bomb.
    /// </summary>
    public void set_bombs_sync()
    {
        set_bombs("_bomb1");
        set_bombs("_bomb2");
        set_bombs("_bomb3");
        set_bombs("_bomb4");
        set_bombs("_bomb5");

        set_defaultbomb();
    }

    /// <summary>
    /// Checks from _bomb5 down, so only the highest-numbered owned bomb is marked; if none is owned
    /// nothing changes.
    /// </summary>
    private void set_defaultbomb()
    {
        if (IGPlayerEquipage.Instance.get_bomb5_embBomb())
            set_defaultbombs_sprite("_bomb5");
        else if (IGPlayerEquipage.Instance.get_bomb4_clusterBomb())
            set_defaultbombs_sprite("_bomb4");
        else if (IGPlayerEquipage.Instance.get_bomb3_heBomb())
            set_defaultbombs_sprite("_bomb3");
        else if (IGPlayerEquipage.Instance.get_bomb2_fragBomb())
            set_defaultbombs_sprite("_bomb2");
        else if (IGPlayerEquipage.Instance.get_bombs_bomb())
            set_defaultbombs_sprite("_bomb1");
    }
    /// <summary>
    /// Requires the named object to exist with a SpriteRenderer, a 2D collider and a child
    /// TextMesh.
    /// </summary>
    private void set_defaultbombs_sprite(string _bombName)
    {
        GameObject goItem = GameObject.Find(_bombName);
        SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();
        _sprit.sprite = Resources.Load<Sprite>
                    (String.Format("_SHOP/{0}_02", _bombName));
        goItem.collider2D.enabled = false;

        //set alpa
        TextMesh _textmesh = goItem.GetComponentInChildren<TextMesh>();
        _textmesh.color = new Color32(255, 255, 255, 0);
    }

    /// <summary>
    /// Gives each bomb one of three looks: _01 when owned, _03 with an active collider and visible
    /// label when rubies cover its price, and otherwise _00 with no collider and a hidden label.
    /// Bombs with no scene object are skipped.
    /// </summary>
    private void set_bombs(string _bombName)
    {
        GameObject goItem = GameObject.Find(_bombName);

        if (goItem == null) return;

        bool _bombOwnedState = false;

        if (_bombName == "_bomb1")
            _bombOwnedState = IGPlayerEquipage.Instance.get_bombs_bomb();
        else if (_bombName == "_bomb2")
            _bombOwnedState = IGPlayerEquipage.Instance.get_bomb2_fragBomb();
        else if (_bombName == "_bomb3")
            _bombOwnedState = IGPlayerEquipage.Instance.get_bomb3_heBomb();
        else if (_bombName == "_bomb4")
            _bombOwnedState = IGPlayerEquipage.Instance.get_bomb4_clusterBomb();
        else if (_bombName == "_bomb5")
            _bombOwnedState = IGPlayerEquipage.Instance.get_bomb5_embBomb();

        if (_bombOwnedState)
        {
            SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();
            _sprit.sprite = Resources.Load<Sprite>
            (String.Format("_SHOP/{0}_01", _bombName));
            goItem.collider2D.enabled = false;

            //set alpa
            TextMesh _textmesh = goItem.GetComponentInChildren<TextMesh>();
            // Alpha 0 hides the label while its text stays in place.
            _textmesh.color = new Color32(255, 255, 255, 0);

            return;
        }
        //else notONWED or not select;

        IGBombs _bomb = IGPlayerEquipage.Instance.bombs1_bomb;
        // Starts from bombs1_bomb, which is the one used for _bomb1; only unowned bombs reach this
        // point because owned ones returned above.
        if (_bombName == "_bomb2")
            _bomb = IGPlayerEquipage.Instance.bombs2_fragBomb;
        else if (_bombName == "_bomb3")
            _bomb = IGPlayerEquipage.Instance.bombs3_heBomb;
        else if (_bombName == "_bomb4")
            _bomb = IGPlayerEquipage.Instance.bombs4_clusterBomb;
        else if (_bombName == "_bomb5")
            _bomb = IGPlayerEquipage.Instance.bombs5_embBomb;
        // An equal count is affordable, so 50 rubies against a price of 50 enables the entry.
        if (IGState.getRubies() >= _bomb._price)
        {
            SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();
            _sprit.sprite = Resources.Load<Sprite>
           (String.Format("_SHOP/{0}_03", _bombName));//enable
            goItem.collider2D.enabled = true;

            //set alpa
            TextMesh _textmesh = goItem.GetComponentInChildren<TextMesh>();
            _textmesh.color = new Color32(255, 255, 255, 255);

        }
        else
        {
            SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();
            _sprit.sprite = Resources.Load<Sprite>
            (String.Format("_SHOP/{0}_00", _bombName));
            goItem.collider2D.enabled = false;

            //set alpa
            TextMesh _textmesh = goItem.GetComponentInChildren<TextMesh>();
            _textmesh.color = new Color32(255, 255, 255, 0);
        }
    }
    private void setBomb(int i)
    {
        GameObject goItem = GameObject.Find("_bomb" + i);
        print(" _bomb =" + goItem);
        if(goItem)
        {
            SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();

        }
        
    }

    /// <summary>
    /// Shows the icon, level text and price for the upgrade's current level, then greys out or
    /// enables its buy button by comparing that price with rubies.
    /// </summary>
    private void setUpgradeItems(Upgrades _upgrade,string _tag)
    {
        // Keeps 100000 when the anim object is missing or the price table does not have six
        // entries, so the button is disabled unless rubies reach that amount.
        float _price = 100000;
        //whitch item show
        GameObject goItem = GameObject.Find
                    (String.Format("_upgrade_{0}_anim",_tag));
        print(" _tag =" + goItem);

        int _showlevel = _upgrade._level;
        if (goItem)
        {
            string[] _strPrice = _upgrade._price;
            
            // Clamping to 0..5 keeps the index inside the six-entry table, so level 7 reads entry
            // 5 and level -1 reads entry 0.
            if (_showlevel > 5) _showlevel = 5;
            if (_showlevel < 0) _showlevel = 0;

            
            //<level,price>-<level_text,price_text>
            if (_strPrice.Length == 6)
            {
                // Each entry holds the level label and the price separated by a comma; for
                // example, "2,300" shows level 2 and price 300.
                string _level_text = _strPrice[_showlevel].Split(',')[0];
                string _price_text = _strPrice[_showlevel].Split(',')[1];
                // Convert.ToInt32 throws on text that is not a whole number, so price fields must
                // be integers.
                _price = Convert.ToInt32(_price_text);

                print(String.Format("_level={0},_level_text={1},_price_text={2}", _showlevel, _level_text, _price_text));
                //set icon
                SpriteRenderer _sprit = goItem.GetComponent<SpriteRenderer>();
                _sprit.sprite = Resources.Load<Sprite>
                    (String.Format("_SHOP/_upgrades_{0}_0{1}", _tag, _showlevel));

                //upgrade_level
                setText(String.Format("_upgrade_{0}_level", _tag), _level_text + string.Empty);
                //upgrade_price
                setText(String.Format("_upgrade_{0}_price", _tag), _price_text + string.Empty);
            }
        }


        
        int rubies = IGState.getRubies();
        // Strictly greater, so a price equal to the ruby count leaves the button enabled.
        if (_price > rubies)
        {
            setButtonDisable(String.Format("_upgrade_{0}", _tag), true, _showlevel);
        }
        else
        {
            setButtonDisable(String.Format("_upgrade_{0}", _tag), false, _showlevel);
        }
	}
     
    /// <summary>
    /// Applies the affordable or unaffordable look first. At level 5 it then overrides either look
    /// with the maxed sprite, invisible text and a disabled collider, so a maxed upgrade cannot be
    /// bought even with enough rubies.
    /// </summary>
    private void setButtonDisable(string btnname,bool disable,int level)
    {
        GameObject _btngo = GameObject.Find(btnname);
        if(_btngo)
        {
            SpriteRenderer _sprit = _btngo.GetComponent<SpriteRenderer>();
            TextMesh _textmesh = _btngo.GetComponentInChildren<TextMesh>();

            if (disable)
            {
                print("disable");
                // A grey tint at half alpha marks the button as unaffordable, while the label
                // keeps its yellow at half alpha.
                _sprit.color = new Color32(128, 128, 128, 128);
                _textmesh.color = new Color32(246, 239, 2, 128);
                _btngo.collider2D.enabled = false;
            }else
            {
                _sprit.color = new Color32(255, 255, 255, 255);
                _textmesh.color = new Color32(246, 239, 2, 255);
                _btngo.collider2D.enabled = true;
            }

            //同步
            if(level == 5)
            {
                //最大
                _sprit.color = new Color32(255, 255, 255, 255);
                _sprit.sprite =Resources.Load<Sprite>(
                    String.Format("_SHOP/_upgrades_maxed"));
                _textmesh.color = new Color32(0, 0, 0, 0);
                _btngo.collider2D.enabled = false;
            }
        }
    }

    /// <summary>
    /// Does nothing when the object or its TextMesh is missing.
    /// </summary>
    private void setText(string textobject,string value)
    {
        GameObject _go = GameObject.Find(textobject);
        if(_go)
        {
            TextMesh _textMesh = _go.GetComponent<TextMesh>();
            if(_textMesh)
            {
                _textMesh.text = value;
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

   
}
