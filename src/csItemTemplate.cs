/*
 * Caches an item slot's child sprite, child label, transform and own collider in Awake, so other
 * code reads them without repeated lookups.
 */
using UnityEngine;

public class csItemTemplate : MonoBehaviour {
	[HideInInspector]
	public tk2dSprite iconSpr;
	[HideInInspector]
	public UILabel quantLbl;
	[HideInInspector]
	public Transform tmpltTf;
	[HideInInspector]
	public int essentialID;
	[HideInInspector]
	public Collider2D col;
	
	void Awake()
	{
		iconSpr = GetComponentInChildren<tk2dSprite>();
		quantLbl = GetComponentInChildren<UILabel>();
		tmpltTf = transform;
		col = GetComponent<Collider2D>();
	}
}
