/*
 * Holds the shop catalog for the vehicle, namely upgrades, gadgets and bombs, and moves purchase
 * state to and from IGState. Every persistent value is an int under a string key through
 * IGState.getInt and setInt, and ruby balances go through getRubies and setRubies. Awake builds
 * the upgrade price tables, reads the stored upgrade levels and gadget flags, and sets bomb ids,
 * prices and damage. Buy methods read the ruby balance, deduct a cost, update the in-memory
 * object, and write the new level or ownership flag back. The upgrade getters reload the level
 * from storage before returning the cached object.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Each _price entry has the form "first,second"; the buy methods parse only the second field as
/// the ruby cost for the current level.
/// </summary>
public class Upgrades{
	public int _ID;
	public int _level ;
	public string[] _price;
	public float _Power;
	public int _HP;
	
}
public class Gadgets
{
	public int _ID;
	public bool _Owned;
	public int _Power;
	public int _Price;
	public int _HP;
}

public class IGBombs{
	public int _id;
	public bool _owned;
	public int _damage;
	public int _price;
	public int _power;
	public int _number;
}
public class IGPlayerEquipage : MonoBehaviour {
	private static IGPlayerEquipage _igInstance;
	/// <summary>
	/// Cached lazy lookup of the scene instance, the same as in the player control.
	/// </summary>
	public static IGPlayerEquipage Instance{
		get{
			if(_igInstance == null){
				_igInstance = FindObjectOfType(typeof(IGPlayerEquipage)) as IGPlayerEquipage;
			}
			return _igInstance;
		}
	}
	/// <summary>
	/// These are in-memory records; _owned is set only by the buy methods, and stored ownership is
	/// read through the get_bomb... methods instead.
	/// </summary>
	public IGBombs _bombs_default = new IGBombs();
	public IGBombs _bombs_bomb = new IGBombs();
	public IGBombs _bombs_clusterBomb = new IGBombs();
	public IGBombs _bombs_embBomb = new IGBombs();
	public IGBombs _bombs_fragBomb = new IGBombs();
	public IGBombs _bombs_heBomb = new IGBombs();
		
	private int golden;
	private int rubies;


	
	//交通工具
	public Upgrades _armor;  //护甲
	public Upgrades _wheel;	//车轮
	public Upgrades _engine;	//引擎
	public int[] accelerate = {30,50,70,90,110,150,200};
	public int[] maxspeed = {30,36,42,48,54,60,76};
	public Upgrades _jet;	//喷气
	
	
	//小物品
	private Gadgets _gaogets_RubyMagnet = new Gadgets();//宝石磁铁
	private Gadgets _gaogets_TitaniumBumpers = new Gadgets();//钛合金保险杆
	private Gadgets _gaogets_RubyReplicator = new Gadgets();//宝石复制器
	private Gadgets _gaogets_ForceShieldCenerator = new Gadgets();//力场护盾
	private Gadgets _gaogets_TurboRecharger = new Gadgets();//强力Q弹装置
	
	
	public IGBombs bombs0_default{	//0基本
		get{return _bombs_default;}			
	}
	public IGBombs bombs1_bomb{		//1炸弹
		get{return _bombs_bomb;}
	}
	public IGBombs bombs2_fragBomb{	//2碎片炸弹
		get{return _bombs_fragBomb;}
	}
	public IGBombs bombs3_heBomb{	//3HE炸弹
		get{return _bombs_heBomb;}
	}
	public IGBombs bombs4_clusterBomb{	//4蜂窝收炸弹
		get{return _bombs_clusterBomb;}
	}
	public IGBombs bombs5_embBomb{		//5电磁炸弹
		get{return _bombs_embBomb;}
	}
	
	
	/// <summary>
	/// Reloads the level from IGState so the returned object reflects any level written since
	/// Awake; getWheel, getEngine and getJet follow the same pattern.
	/// </summary>
	public Upgrades getArmor()
	{
		_armor._level = get_upgrades_armorlevel();
		return _armor;
	}
	public Upgrades getWheel()
	{
		_wheel._level = get_upgrades_wheellevel();
		return _wheel;
	}
	public Upgrades getEngine()
	{
		_engine._level = get_upgrades_enginelevel();
		return _engine;
	}
	public Upgrades getJet()
	{
		_jet._level = get_upgrades_jetlevel();
		return _jet;
	}
	
	public void test()
	{
	}
	/// <summary>
	/// Yields every frame for as long as the component runs, without doing other work.
	/// </summary>
	IEnumerator keepAlive()
	{
		while (true) {
			yield return 1;
		}
	}	
	/// <summary>
	/// Each upgrade table has six entries so that indices 0 to 5 match the clamp in the buy
	/// methods; Awake does not load bomb ownership from IGState.
	/// </summary>
	void Awake () 
	{
		
		StartCoroutine(keepAlive());
		_armor = new Upgrades();
		print("000-------------------------------");
		_armor._level = get_upgrades_armorlevel();
			_armor._Power = 0;
		_armor._price = new string[]{"100,0","200,100","400,600","600,1200","800,2200","1000,3500"};
		_jet = new Upgrades();
		_jet._level = get_upgrades_jetlevel();
		_jet._price = new string[]{"10,200","15,700","20,1400","25,2400","30,4000","30,4000"};
		_wheel = new Upgrades();
		_wheel._level = get_upgrades_wheellevel();
		_wheel._price = new string[]{"1,300","2,800","3,1600","4,2600","5,4500","5,4500"};
		_engine = new Upgrades();
		_engine._level = get_upgrades_enginelevel();
		_engine._price = new string[]{"0.3,400","0.5,900","0.7,1800","0.9,2800","1,5000","1,5000"};

		//小物品
		_gaogets_RubyMagnet._Price = 50;
		_gaogets_RubyMagnet._Owned = get_gaogets_rubymagnet();
		_gaogets_TitaniumBumpers._Price = 100;
		_gaogets_TitaniumBumpers._Owned = get_gaogets_titaniumbumpers();
		_gaogets_RubyReplicator._Price = 200;
		_gaogets_RubyReplicator._Owned = get_gaogets_rubyreplicator();
		_gaogets_ForceShieldCenerator._Price = 400;
		_gaogets_ForceShieldCenerator._Owned = get_gaogets_forceshieldcenerator();
		_gaogets_TurboRecharger._Price = 800;
		_gaogets_TurboRecharger._Owned = get_gaogets_turborecharger();
		
		//武器
		_bombs_default._id = 0;
		_bombs_default._price = 0;
		_bombs_default._damage = 25;
		
		_bombs_bomb._id = 1;
		_bombs_bomb._price = 500;
		_bombs_bomb._damage = 50;
		_bombs_fragBomb._id = 2;
		_bombs_fragBomb._price = 1000;
		_bombs_fragBomb._damage = 100;
		_bombs_heBomb._id = 3;
		_bombs_heBomb._price = 2000;
		_bombs_heBomb._damage = 150;
		_bombs_clusterBomb._id = 4;
		_bombs_clusterBomb._price = 3000;
		_bombs_clusterBomb._damage = 200;
		_bombs_embBomb._id = 5;
		_bombs_embBomb._price = 5500;
		_bombs_embBomb._damage = 250;
		

	}
	public void set_bomb_number_zero()
	{
		IGState.setInt("_bomb_number",0);
	}
	/// <summary>
	/// Reads the stored count, adjusts it by one, and writes it back; the decrease method works the
	/// same way.
	/// </summary>
	public void set_bomb_number_increase()
	{
		int i = get_bomb_number()+1;
		IGState.setInt("_bomb_number",i);
	}
	public void set_bomb_number_decrease()
	{
		int i = get_bomb_number()-1;
		IGState.setInt("_bomb_number",i);
	}
	public int get_bomb_number()
	{
		return IGState.getInt("_bomb_number");
	}
	
	/// <summary>
	/// Only 0, 1 and 2 are written, and any other value leaves the stored health unchanged.
	/// </summary>
	public void set_player_health(int _health)
	{
		if(_health == 0 ||
			_health == 1 ||
			_health == 2)
		{
			IGState.setInt("_player_health",_health);
		}
	}
	/// <summary>
	/// Any stored value outside 0 to 2 is reported as 0.
	/// </summary>
	public int get_player_health()
	{
		int i = IGState.getInt("_player_health");
		if(i == 0 ||
			i == 1 ||
			i == 2)
		{
			return i;
		}
		return 0;
	}
		
	
	/// <summary>
	/// Requires strictly more rubies than the price: with a price of 500, a balance of 500 is
	/// refused and a balance of 501 leaves 1. The other bomb purchases follow the same pattern.
	/// </summary>
	public void buy_bombs1_bomb()
	{
		
		int _r = IGState.getRubies();
		if(_r > _bombs_bomb._price && !_bombs_bomb._owned){
		
			IGState.setRubies(_r-_bombs_bomb._price);
			_bombs_bomb._owned = true;
			IGState.setInt("_bombs_bomb",1);
		}
	}
	public void buy_bombs2_fragBomb()
	{
		
		int _r = IGState.getRubies();
		if(_r > _bombs_fragBomb._price && !_bombs_fragBomb._owned){
			
			IGState.setRubies(_r-_bombs_fragBomb._price);
			_bombs_fragBomb._owned = true;
			IGState.setInt("_bombs_fragBomb",1);
		}
	}
	public void buy_bombs3_heBomb()
	{

		int _r = IGState.getRubies();
		if(_r > _bombs_heBomb._price && !_bombs_heBomb._owned){
			
			IGState.setRubies(_r-_bombs_heBomb._price);
			_bombs_heBomb._owned = true;
			IGState.setInt("_bombs_heBomb",1);
		}
	}
	public void buy_bombs4_clusterBomb()
	{
		
		int _r = IGState.getRubies();
		if(_r > _bombs_clusterBomb._price && !_bombs_clusterBomb._owned){
			
			IGState.setRubies(_r-_bombs_clusterBomb._price);
			_bombs_clusterBomb._owned = true;
			IGState.setInt("_bombs_clusterBomb",1);
		}
	}
	/// <summary>
	/// Any positive stored value counts as owned.
	/// </summary>
	public bool get_bombs_bomb()
	{
		int _i = IGState.getInt("_bombs_bomb");
		if(_i > 0){
			return true;
		}else{
			return false;
		}
	}
	public bool get_bomb2_fragBomb()
	{
		int _i = IGState.getInt("_bombs_fragBomb");
		if(_i > 0){
			return true;
		}else{
			return false;
		}
	}
	public bool get_bomb3_heBomb()
	{
		int _i = IGState.getInt("_bombs_heBomb");
		if(_i > 0){
			return true;
		}else{
			return false;
		}
	}
	public bool get_bomb4_clusterBomb()
	{
		int _i = IGState.getInt("_bombs_clusterBomb");
		if(_i > 0){
			return true;
		}else{
			return false;
		}
	}
	public bool get_bomb5_embBomb()
	{
		int _i = IGState.getInt("_bombs_embBomb");
		if(_i > 0){
			return true;
		}else{
			return false;
		}
	}
	public void buy_bombs5_embBomb()
	{
		
		int _r = IGState.getRubies();
		if(_r > _bombs_embBomb._price && !_bombs_embBomb._owned){
			
			IGState.setRubies(_r-_bombs_embBomb._price);
			_bombs_embBomb._owned = true;
			IGState.setInt("_bombs_embBomb",1);
		}
	}
	
	//gaggets
	public bool get_gaogets_rubymagnet()
	{
		int _i = IGState.getInt("_gaogets_ruby_magnet");
		if(_i >0){
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// Only records ownership as 1; it changes no ruby balance.
	/// </summary>
	public void set_gaogets_ruby_magnet()
	{

		IGState.setInt("_gaogets_ruby_magnet",1);

	}
	
	public bool get_gaogets_titaniumbumpers()
	{
		int _i = IGState.getInt("_gaogets_titaniumbumpers");
		if(_i >0){
			return true;
		}else{
			return false;
		}
	}
		public void set_gaogets_titaniumbumpers()
	{
		IGState.setInt("_gaogets_titaniumbumpers",1);

	}

	public bool get_gaogets_rubyreplicator()
	{
		int _i = IGState.getInt("_gaogets_rubyreplicator");
		if(_i >0){
			return true;
		}else{
			return false;
		}
	}
	
	public void set_gaogets_forceshieldcenerator()
	{
		IGState.setInt("_gaogets_forceshieldcenerator",1);
	}
	public bool get_gaogets_forceshieldcenerator()
	{
		int _i = IGState.getInt("_gaogets_forceshieldcenerator");
		if(_i >0){
			return true;
		}else{
			return false;
		}
	}
	
	public void set_gaogets_turborecharger()
	{
		IGState.setInt("_gaogets_turborecharger",1);
	}
	public bool get_gaogets_turborecharger()
	{
		int _i = IGState.getInt("_gaogets_turborecharger");
		if(_i >0){
			return true;
		}else{
			return false;
		}
	}
	
	
	//护甲
	public void set_upgrades_armorlevel(int value)
	{
		IGState.setInt("_upgrades_armor",value);
	}
	public int get_upgrades_armorlevel()
	{
		return IGState.getInt("_upgrades_armor");
	}
	public Upgrades get_upgrades_armor()
	{
		print("222-------------------------------");
		_armor._level = get_upgrades_armorlevel();
		return _armor;
	}
	
	/// <summary>
	/// Uses the cached _level, which matches storage as of Awake or the last armor getter call. For
	/// example, at level 2 the entry "400,600" charges 600 and raises the level to 3. At level 5
	/// the last entry is charged again and the level stays at 5.
	/// </summary>
	public void buy_upgrades_armor()
	{
		
		if(_armor._level>5){_armor._level = 5;} 
		
			int _r = IGState.getRubies();
			int userubies = System.Convert.ToInt32( _armor._price[_armor._level].Split(',')[1]);
			IGState.setRubies(_r - userubies);
			if(_armor._level < 5)
			{
				_armor._level = _armor._level +1;
				
			}
		set_upgrades_armorlevel(_armor._level);
		print(string.Format(" _rubies ={0},{1} ,userubies={2}" , _r,IGState.getRubies(),userubies));
	}
	
	//轮子
	public void buy_upgrades_wheel()
	{
		
		
		
		// Follows the same clamp, charge, increment and persist order as the armor purchase.
		if(_wheel._level>5){_wheel._level = 5;} 
		
		
		int _r = IGState.getRubies();
		
		int userubies = System.Convert.ToInt32( _wheel._price[_wheel._level].Split(',')[1]);
		IGState.setRubies(_r - userubies);
		if(_wheel._level < 5)
		{
			_wheel._level = _wheel._level +1;
			
		}
		set_upgrades_wheellevel(_wheel._level);
		print(string.Format(" _rubies ={0},{1} ,userubies={2}" , _r,IGState.getRubies(),userubies));
	}
	
	//喷气
	public void buy_upgrades_jet()
	{
		// The last two jet entries are the same, so moving from level 4 and buying at level 5 both
		// charge 4000.
		if(_jet._level>5){_jet._level = 5;} 
		
		
		int _r = IGState.getRubies();
		
		int userubies = System.Convert.ToInt32( _jet._price[_jet._level].Split(',')[1]);
		IGState.setRubies(_r - userubies);
		if(_jet._level < 5)
		{
			_jet._level = _jet._level +1;
			
		}
		set_upgrades_jetlevel(_jet._level);
	}
	
	
	public void buy_upgrades_engine()
	{
		if(_engine._level>5){_engine._level = 5;} 
		
		int _r = IGState.getRubies();
		// The decimal first field, such as "0.3", is never parsed here; only the integer after the
		// comma goes through ToInt32.
		int userubies = System.Convert.ToInt32( _engine._price[_engine._level].Split(',')[1]);
		IGState.setRubies(_r - userubies);
		if(_engine._level < 5)
		{
			_engine._level = _engine._level +1;
			
		}
		set_upgrades_enginelevel(_engine._level);
	}
	//轮子
	public void set_upgrades_wheellevel(int value)
	{
		IGState.setInt("_upgrades_wheel",value);
	}
	public int get_upgrades_wheellevel()
	{
		return IGState.getInt("_upgrades_wheel");
	}
	
	//引擎
	public void set_upgrades_enginelevel(int value)
	{
		IGState.setInt("_upgrades_engine",value);
	}
	public int get_upgrades_enginelevel()
	{
		return IGState.getInt("_upgrades_engine");
	}

	//喷气
	public void set_upgrades_jetlevel(int value)
	{
		IGState.setInt("_upgrades_jet",value);
	}
	public int get_upgrades_jetlevel()
	{
		return IGState.getInt("_upgrades_jet");
	}



	/// <summary>
	/// Loads slots 0 to 2 from the paths "_SHOP/_bomb{n}_00" to "_02"; for example, _bomb 3 gives
	/// "_SHOP/_bomb3_00", "_SHOP/_bomb3_01" and "_SHOP/_bomb3_02".
	/// </summary>
	Sprite[] getBombSprite(int _bomb)
	{
		Sprite[] _sprite = new Sprite[4]; 
		for (int i = 0; i < 3; i++)
		{
			_sprite[i] = Resources.Load<Sprite>(string.Format("_SHOP/_bomb{0}_0{1}",_bomb,i));
			
		}			
		
		return _sprite;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
}
