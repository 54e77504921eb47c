/*
 * Holds settings for creating a character and a routine that copies hitboxes. CopyHitBoxes clones
 * the source's hitbox component onto the target, then points each copied hitbox at the scene bone
 * with the same name. Start and Update are empty, so work happens only when the public methods are
 * called.
 */
using System.Collections.Generic; 
using System;
using UnityEngine;

public class CreateNewCharacter : MonoBehaviour {

	// Для копирования хитбоксов

	public GameObject originalHitBox;
	public GameObject copyHitBox;

	/*----ХИТБОКСЫ--------------------*/
	private HitBoxesScript hitboxesOnCopy; 
	private HitBoxesScript hitboxesOnOriginal;
	private string boneName;
	private Transform bone;

	/*----CОЗДАНИЕ ПЕРСОНАЖА----------------------*/
	public string newCharacterName; // Инцилиализируем название нового персонажа
	public int idCharacter; // В какого персонажа копируем передвижения
	[HideInInspector] public string pathCopyFile; // путь в который скопируется персонаж
	public string [] moveNames;
	public List<UnityEngine.Object> objs;

	void Start () {
	}
	void Update(){
	}
	/***********************************************/
	/*                 КОПИРОВАНИЕ                 */
	/*                  ХИТБОКСОВ                  */
	/***********************************************/
	T CopyComponent<T>(T original, GameObject destination) where T : Component
	    {
	        // Adds a component of the same runtime type and copies only public fields onto it by
	        // reflection, then returns it.
	        System.Type type = original.GetType();
	        Component copy = destination.AddComponent(type);
	        System.Reflection.FieldInfo[] fields = type.GetFields();
	        foreach (System.Reflection.FieldInfo field in fields)
	        {
	            field.SetValue(copy, field.GetValue(original));
	        }
	        return copy as T;
		}
	public void CopyHitBoxes(){
		CopyComponent (originalHitBox.GetComponent<HitBoxesScript>(),copyHitBox);
		hitboxesOnOriginal = originalHitBox.GetComponent<HitBoxesScript> ();
		hitboxesOnCopy = copyHitBox.GetComponent<HitBoxesScript> ();
		for(int i = 0; i < hitboxesOnOriginal.hitBoxes.Length; i++){
		boneName = hitboxesOnOriginal.hitBoxes[i].position.ToString();
		// Strips the " (UnityEngine.Transform)" suffix that Unity's ToString appends, leaving the
		// bone name; with no space at all, LastIndexOf returns -1 and Substring throws.
		boneName = boneName.Substring( 0, boneName.LastIndexOf(' ') );
		// Find returns the first active object with that name; if none exists it returns null and
		// reading transform throws.
		bone = GameObject.Find(boneName).transform;
		hitboxesOnCopy.hitBoxes [i].position = bone;	
		}		
		} // CopyHitBoxes

	public void ReplaceMoves(){
		Debug.Log ("rabotaet");
		}




	} // CreateNewCharacter
