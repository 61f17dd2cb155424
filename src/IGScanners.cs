/*
 * Records each distinct object that enters this trigger and prices them by name. When an object
 * named "_END" enters, the summed charge goes to IGState, and both that object and this scanner
 * are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
public class IGScanners : MonoBehaviour {
	
	Dictionary<int, GameObject> _goodslist = new Dictionary<int ,GameObject >();
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void  OnTriggerEnter2D ( Collider2D   col     )
	{
		print (col.collider2D.name);
        GameObject _good= col.collider2D.gameObject;
		if(col.collider2D.name == "_END")
		{
			float _totalprice = getCharge();
			IGState.setTotalPrice ((int)_totalprice);
			IGState.setTotalPriceFinally((int)_totalprice);
			Destroy(_good);
			Destroy(this.gameObject);
		}
        // Keyed by instance ID, so an object that re-enters is counted once.
        if(_goodslist.ContainsKey(_good.GetInstanceID()))
		{
			
			
		}
		else
		{
			print(" _good.GetInstanceID()= "+_good.GetInstanceID());
			_goodslist.Add(_good.GetInstanceID(), _good);
		}
	}
	public float getCharge()
	{
		
		float _charge = 0.0f;
		foreach(KeyValuePair<int ,GameObject > good in _goodslist) 
		{
			// Destroyed objects compare equal to null in Unity, so they add nothing.
			if(good.Value == null)
			    continue;
			
			if(good.Value.name == "_shape_110")
			{
				
				_charge += 1000;
			}
			if(good.Value.name == "_shape_222")
			{
				
				_charge += 500;
			}
			if(good.Value.name == "_shape_bottle")
			{
				
				_charge += 1000;
			}

		}
		return _charge;
	}
}
