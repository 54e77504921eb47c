using UnityEngine;
using Xunit;

/// <summary>The editor helpers that copy hit boxes onto a copied character (the Characters scene).</summary>
public class EditorTests
{
	/// <summary>
	/// Hit box i must point at the copy's own child i, so the copy's children and its hit boxes
	/// have to be in the same order.
	/// </summary>
	static void AssertOnOwnBones(GameObject copy)
	{
		var boxes = copy.GetComponent<HitBoxesScript>().hitBoxes;
		for (int i = 0; i < boxes.Length; i++) Assert.Same(copy.transform.GetChild(i), boxes[i].position);
	}

	[Fact]
	public void ChangerBoneCopiesHitBoxesOntoEachCopysBonesAndListsMoves()
	{
		Host.Fresh("Characters");
		var changer = Host.Live<ChangerBone>();
		changer.copynow = true;
		Player.Frame();
		Assert.False(changer.copynow);
		AssertOnOwnBones(changer.Copy);

		changer.copyListnow = true;
		Player.Frame();
		// The first two copies end inactive and the third active, so only the third is checked for
		// its bones.
		Assert.False(changer.CopyList[0].activeSelf || changer.CopyList[1].activeSelf);
		Assert.True(changer.CopyList[2].activeSelf);
		AssertOnOwnBones(changer.CopyList[2]);

		changer.domeperfect = true;
		Player.Frame();
		// The first move asset is listed and the second slot is left null.
		Assert.Equal(new[] { changer.obj[0], null }, changer.moveInfo);
	}

	[Fact]
	public void CreateNewCharacterCopiesHitBoxes()
	{
		Host.Fresh("Characters");
		var creator = Host.Live<CreateNewCharacter>();
		creator.CopyHitBoxes();
		AssertOnOwnBones(creator.copyHitBox);
	}
}
