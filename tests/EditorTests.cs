using UnityEngine;
using Xunit;

/// <summary>The editor helpers that copy hit boxes onto a copied character.</summary>
public class EditorTests
{
	static GameObject Body(string name, bool active)
	{
		var root = new GameObject(name);
		new GameObject("Hand").transform.SetParent(root.transform);
		new GameObject("Foot").transform.SetParent(root.transform);
		root.SetActive(active);
		return root;
	}

	static GameObject Original()
	{
		var original = Body("Original", false);
		original.AddComponent<HitBoxesScript>().hitBoxes = new[]
		{
			new HitBox { position = original.transform.GetChild(0) },
			new HitBox { position = original.transform.GetChild(1) },
		};
		return original;
	}

	static void AssertOnOwnBones(GameObject copy)
	{
		var boxes = copy.GetComponent<HitBoxesScript>().hitBoxes;
		Assert.Same(copy.transform.GetChild(0), boxes[0].position);
		Assert.Same(copy.transform.GetChild(1), boxes[1].position);
	}

	[Fact]
	public void ChangerBoneCopiesHitBoxesOntoEachCopysBonesAndListsMoves()
	{
		Host.Fresh("Game");
		var changer = new GameObject("Changer").AddComponent<ChangerBone>();
		changer.original = Original();
		changer.Copy = Body("Copy", true);
		changer.copynow = true;
		Player.Frame();
		Assert.False(changer.copynow);
		AssertOnOwnBones(changer.Copy);

		changer.Copy.SetActive(false);
		changer.CopyList = new[] { Body("A", false), Body("B", false) };
		changer.copyListnow = true;
		Player.Frame();
		Assert.False(changer.CopyList[0].activeSelf);
		AssertOnOwnBones(changer.CopyList[1]);

		var move = ScriptableObject.CreateInstance<MoveInfo>();
		changer.obj = new Object[] { move, new Material() };
		changer.domeperfect = true;
		Player.Frame();
		Assert.Equal(new[] { move, null }, changer.moveInfo);
	}

	[Fact]
	public void CreateNewCharacterCopiesHitBoxes()
	{
		Host.Fresh("Game");
		var creator = new GameObject("Creator").AddComponent<CreateNewCharacter>();
		creator.originalHitBox = Original();
		creator.copyHitBox = Body("Copy", true);
		creator.CopyHitBoxes();
		AssertOnOwnBones(creator.copyHitBox);
	}
}
