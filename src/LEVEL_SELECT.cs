/*
 * Builds a four-by-five grid of _item copies under this object when the scene starts, setting each
 * copy's local position and scale.
 */
using UnityEngine;

public class LEVEL_SELECT : MonoBehaviour {
	public GameObject _item;
	
	Color locked = new Color(212/255f, 202/255f, 162/255f);
	Color passed = new Color(255/255f, 204/255f, 0);
	// Use this for initialization
	void Start () {
		Color _color = locked;
		
		//init position 
		float _pos_x = -360;
		float _pos_y = 208;
		string _tag = "~sprite56410003";
		
		for(int i=0;i<4;i++)
		{
			if(i==0 || i==1)
			{
				_color = passed;
				_tag = "~sprite56410003";
			}
			else
			{
				_color = locked;
				_tag = "~sprite56410001";
			}
			
				
			// x is raised before the rows are placed, so the four columns sit at x = -270, -180,
			// -90 and 0.
			_pos_x += 90;
			
			
			for(int j=0;j<5;j++)
			{
				// Rows step down by 100 from 208: 208, 108, 8, -92 and -192.
				_pos_y = 208 -j *100;
				GameObject go = GameObject.Instantiate(_item) as GameObject;
				go.transform.parent = this.transform;
				go.transform.localPosition = new Vector3(_pos_x,_pos_y,0);
				// Scale is set to 1 after parenting, so each copy gets unit local scale under this
				// object.
				go.transform.localScale = new Vector3(1,1,1);
			}
		}
			
		
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
