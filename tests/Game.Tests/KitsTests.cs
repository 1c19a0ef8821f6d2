using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>The kits and test panels (K1-K3), each started as `mono Host.exe kit-...` starts it.</summary>
public class KitsTests
{
	static void Open(string scene)
	{
		Engine.Reset();
		Host.Start(scene);
	}

	const string Editor = "CEManagerUI/CEUIPanel_CharacterEditor/";

	[Fact]
	public void CharacterSpriteChangesBySlotAndAtRandom()
	{
		Open("kit-character");

		// At random from both packages: a main hair sprite with its own side part.
		Assert.Equal("", Host.Run("click " + Editor + "RandomHair"));
		string shown = Host.Run("sprites");
		string hair = new[] { "Human1_Hair", "Human2_Hair", "Elf1_Hair", "Elf2_Hair" }.Single(h => shown.Contains("Character/Slot_Hair: " + h + "\n"));
		Assert.Contains("Character/Slot_Hair_Side: " + hair + "_Side\n", shown);

		// By slot: the Hair list (each package's header, then its main sprites); the pick brings its side part.
		Host.Run("set " + Editor + "Hair 2");
		shown = Host.Run("sprites");
		Assert.Contains("Character/Slot_Hair: Human2_Hair\n", shown);
		Assert.Contains("Character/Slot_Hair_Side: Human2_Hair_Side\n", shown);
		Host.Run("set " + Editor + "Hair 3");
		Assert.Equal(shown, Host.Run("sprites"));
	}

	[Fact]
	public void CharacterSpriteOverridesOfTheEyeballBeforeTheEyesAreAllRestored()
	{
		// The scene as saved with overrides for three animations: the eyeball, the eyes, the hair.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadSceneNow("kit-character");
		CECharacterSpriteChanger changer = (CECharacterSpriteChanger)Host.Find("CECharacterSpriteChanger");
		ECharacterSlot[] slots = { ECharacterSlot.Eyeball, ECharacterSlot.Eyes, ECharacterSlot.Hair };
		for (int i = 0; i < slots.Length; i++)
			changer.p_listChangeInfo.Add(new CECharacterSpriteChanger.SSpriteChangeInfoList {
				eAnimationTarget = ECEAnimationName.attack1 + i,
				listChangeInfo = new List<CECharacterSpriteChanger.SSpriteChangeInfo> {
					new CECharacterSpriteChanger.SSpriteChangeInfo { eSlotTarget = slots[i], pSprite = Resources.Load<Sprite>("Override") } } });
		Host.Run("wait 0.5");
		string shown = Host.Run("sprites");

		CECharacter character = changer.GetComponent<CECharacter>();
		character.DoPlayAnimation(ECEAnimationName.attack3);
		Assert.Contains("Character/Slot_Hair: Override\n", Host.Run("sprites"));
		character.DoPlayAnimation(ECEAnimationName.idle);
		Assert.Equal(shown, Host.Run("sprites"));
	}

	[Fact]
	public void InventoryItemsMoveToTheEquipPanelAndTradePlaces()
	{
		Open("kit-inventory");
		Assert.Equal("", Host.Run("drag CUGUIInventorySlot#1 CUGUIInventorySlot#5"));
		Assert.Equal("Inventory/Slot3/_pImage_Item: Airplane_1\nEquip/Slot0/_pImage_Item: Uranos\n", Host.Run("sprites"));

		// Dropped on a full slot, the two items trade places; from an empty slot nothing moves.
		Host.Run("drag CUGUIInventorySlot#5 Inventory/Slot3");
		Host.Run("drag Inventory/Slot2 Inventory/Slot3");
		Assert.Equal("Inventory/Slot3/_pImage_Item: Uranos\nEquip/Slot0/_pImage_Item: Airplane_1\n", Host.Run("sprites"));
		UGUIInventoryEquip_Test equip = (UGUIInventoryEquip_Test)Host.Find("UGUIInventoryEquip_Test");
		Assert.Same(equip, equip.GetSlot(0).p_pData.p_pInventory);

		// The test item disappears when attracted.
		Item_Test item = (Item_Test)Host.Find("Item_Test");
		item.IOnAttracted();
		Assert.False(item.gameObject.activeSelf);
	}

	[Fact]
	public void PetsDemoSwitchesAnimationsAndPets()
	{
		Open("kit-pets");
		SkeletonAnimation pet = (SkeletonAnimation)Host.Find("SkeletonAnimation");
		Assert.Contains("gui label: Cat-1\n", Host.Run("show"));

		Assert.Equal("", Host.Run("click gui:Walk_1"));
		Assert.Equal("Walk_1", pet.state.GetCurrent(0).Animation.Name);

		// The next pet: its own "Super" animation takes the place of the last one's, which gives way to Stand_1.
		Host.Run("click gui:Super_Cat");
		Host.Run("click gui:>");
		Assert.Equal("Cat-2", pet.Skeleton.Skin.Name);
		Assert.Equal("Stand_1", pet.state.GetCurrent(0).Animation.Name);
		Host.Run("click gui:>");
		string shown = Host.Run("show");
		Assert.Contains("gui label: Dog-1\n", shown);
		Assert.Contains("gui button: Super_Dog", shown);
		Assert.DoesNotContain("Super_Cat", shown);

		// The mutation: this pet's head on the next one's body.
		Host.Run("click gui:>#1");
		Assert.Equal("Dog-1-Mutant-Dog-2", pet.Skeleton.Skin.Name);
		Assert.Equal("Dog-1/Head", pet.Skeleton.FindSlot("Head").Attachment.Name);
		Assert.Equal("Dog-2/Body", pet.Skeleton.FindSlot("Body").Attachment.Name);
	}
}
