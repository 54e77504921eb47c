/*
 * Editor tool: with ExecuteInEditMode, ticking an inspector flag makes Update run the matching
 * action, and each action clears its flag so it runs once. The copy actions clone the original's
 * hitbox component onto a target, then point each copied hitbox at the scene transform with the
 * same bone name, so the hitboxes follow that target's skeleton. MoveInfoList fills the typed
 * MoveInfo array from the loose object array.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ChangerBone : MonoBehaviour {
	public GameObject original; // Original Character
	public GameObject Copy; // Copy
	public GameObject[] CopyList;
	public bool copynow; // Activate bool for Copy
	public bool copyListnow;
	public bool domeperfect;
	public string[] files;
	public UnityEngine.Object[] obj; // Array of MoveInfo
	public MoveInfo[] moveInfo; // In this list we have all MoveInfo
	private string boneName; // String wich use for gettin Name of Transform
	private HitBoxesScript hitboxesOnCopy;
	private HitBoxesScript hitboxesOnOriginal;
	private Transform bone;

	void Start(){
	}
	T CopyComponent<T>(T original, GameObject destination) where T : Component
	    {
	        // Adds a new component of the original's runtime type and assigns every public field
	        // from it by reflection; private fields and properties are not carried over.
	        System.Type type = original.GetType();
	        Component copy = destination.AddComponent(type);
	        System.Reflection.FieldInfo[] fields = type.GetFields();
	        foreach (System.Reflection.FieldInfo field in fields)
	        {
	            field.SetValue(copy, field.GetValue(original));
	        }
	        return copy as T;
		}

	public void copy(){
			CopyComponent (original.GetComponent<HitBoxesScript>(),Copy);
			copynow = false;
			hitboxesOnOriginal = original.GetComponent<HitBoxesScript> ();
			hitboxesOnCopy = Copy.GetComponent<HitBoxesScript> ();
			for(int i = 0; i < hitboxesOnOriginal.hitBoxes.Length; i++){
			// Unity's ToString gives "name (UnityEngine.Transform)", and cutting at the last space
			// leaves the bare name, e.g. "Hips (UnityEngine.Transform)" becomes "Hips".
			boneName = hitboxesOnOriginal.hitBoxes[i].position.ToString();
			boneName = boneName.Substring( 0, boneName.LastIndexOf(' ') );
			bone = GameObject.Find(boneName).transform;
			hitboxesOnCopy.hitBoxes [i].position = bone;	
			} // For from i
		} // copy
	public void copyList(){
		copyListnow = false;
		for (int i = 0; i < CopyList.Length; i++) {
			// GameObject.Find only sees active objects, so each target is enabled and the previous
			// one disabled before its bones are looked up.
			CopyList [i].SetActive (true);
			if (i > 0)
				CopyList [i - 1].SetActive (false);
			Copy = CopyList [i];
			CopyComponent (original.GetComponent<HitBoxesScript>(), Copy);
			hitboxesOnOriginal = original.GetComponent<HitBoxesScript> ();
			hitboxesOnCopy = Copy.GetComponent<HitBoxesScript> ();
			for(int j = 0; j < hitboxesOnOriginal.hitBoxes.Length; j++){
				boneName = hitboxesOnOriginal.hitBoxes[j].position.ToString();
				boneName = boneName.Substring( 0, boneName.LastIndexOf(' ') );
				bone = GameObject.Find(boneName).transform;
				hitboxesOnCopy.hitBoxes [j].position = bone;	
			} // For from j
		} // with each Characters	
	} // copyList
	public void MoveInfoList(){
		moveInfo = new MoveInfo[obj.Length];
		for(int i = 0; i <obj.Length; i++){
			// An entry that is not a MoveInfo becomes null instead of throwing.
			moveInfo [i] = obj [i] as MoveInfo;
		} // for
		domeperfect = false;
	} // MoveInfoList
	void Update () {
		if(copynow)
			copy();
		if (copyListnow)
			copyList ();
		if(domeperfect)
			MoveInfoList();
	}
}
