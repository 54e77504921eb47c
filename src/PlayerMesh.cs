/*
 * Dresses one fighter by assigning materials picked by index from `materials`, using choices held
 * in `GlobalStack`. The player uses their own bondage, gloves, kimono and pants selections. A bot
 * uses `selectenemycustom` for all of those. Both take the belt from `beltlevel`. The kimono
 * renderer's slot layout depends on `gender`: true puts kimono, pants and belt in slots 2, 3 and
 * 0, and false puts them in 1, 3 and 2. Every `GlobalStack` index must be in range for
 * `materials`.
 */
using UnityEngine;

public class PlayerMesh : MonoBehaviour
{

	public Material[] materials;
	public Renderer personsMeshKimono;
	public Renderer personsMeshBondage;
	public Renderer personsMeshGloves;
	public Renderer personsMeshPants;
	public Renderer personsMeshBelt;
	public bool gender;


	public void StartGenerate(bool isbot)
	{
		if (!isbot)
		{
			personsMeshBondage.material = materials[GlobalStack.selectbondage];
			personsMeshGloves.material = materials[GlobalStack.selectgloves];

			if (gender)
			{
				// Unity's `Renderer.materials` getter returns a copy, so the array is edited and
				// then assigned back; changing the copy alone would not affect the renderer.
				Material[] newMaterials = personsMeshKimono.materials;
				newMaterials[2] = materials[GlobalStack.selectkimono];
				newMaterials[3] = materials[GlobalStack.selectpants];
				newMaterials[0] = materials[GlobalStack.beltlevel];
				personsMeshKimono.materials = newMaterials;
			}
			else
			{
				Material[] newMaterials = personsMeshKimono.materials;
				newMaterials[1] = materials[GlobalStack.selectkimono];
				newMaterials[3] = materials[GlobalStack.selectpants];
				newMaterials[2] = materials[GlobalStack.beltlevel];
				personsMeshKimono.materials = newMaterials;
			}
		}
		else
		{
			// A bot gets one custom material on bondage, gloves, kimono and pants alike, so its
			// outfit is uniform.
			personsMeshBondage.material = materials[GlobalStack.selectenemycustom];
			personsMeshGloves.material = materials[GlobalStack.selectenemycustom];
			if (gender)
			{
				Material[] newMaterials = personsMeshKimono.materials;
				newMaterials[2] = materials[GlobalStack.selectenemycustom];
				newMaterials[3] = materials[GlobalStack.selectenemycustom];
				newMaterials[0] = materials[GlobalStack.beltlevel];
				personsMeshKimono.materials = newMaterials;
			}
			else
			{
				Material[] newMaterials = personsMeshKimono.materials;
				newMaterials[1] = materials[GlobalStack.selectenemycustom];
				newMaterials[3] = materials[GlobalStack.selectenemycustom];
				newMaterials[2] = materials[GlobalStack.beltlevel];
				personsMeshKimono.materials = newMaterials;
			}
		}
	}


	void Update()
	{


	}
}
