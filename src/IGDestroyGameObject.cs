/*
 * Pairs a GameObject with an integer remaining time and a position, each a read-write property;
 * the position starts at the zero vector.
 */
using UnityEngine;

public class IGDestroyGameObject {
	private int _time;
	private GameObject _gameObject;
	private Vector3 _position;
	    
	public IGDestroyGameObject(GameObject __gameObject, int __time){
		_gameObject = __gameObject;
		_time = __time;
	}
	
	public int RemainTime{
		set{_time = value;}
		get {return _time;}
	}
	
	public GameObject DestoryObject{
		set{_gameObject = value;}
		get {return _gameObject;}
	}
	
	public Vector3 Position{
		set{_position = value;}
		get {return _position;}
	}
}
