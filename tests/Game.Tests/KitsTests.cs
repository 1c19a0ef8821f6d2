using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The kits and test panels (K1-K3), each started as `mono Host.exe kit-...` starts it.</summary>
public class KitsTests
{
	static void Open(string scene)
	{
		Engine.Reset();
		Host.Start(scene);
	}

	static string SpriteName(CECharacter character, ECharacterSlot slot)
	{
		Sprite sprite = character.GetCharacterSlot(slot).GetCurrentSprite();
		return sprite == null ? null : sprite.name;
	}

	[Fact]
	public void CharacterSpriteChangesBySlotAndAtRandom()
	{
		Open("kit-character");
		CECharacter character = (CECharacter)Host.Find("CECharacter");
		CEManagerCharacterResource resource = (CEManagerCharacterResource)Host.Find("CEManagerCharacterResource");

		// By slot: the editor's Hair list (a header, then the main sprites); the pick brings its side part.
		List<CUGUIDropDown.SDropDownData> hairs = resource.p_listSpriteContainer.First(c => c.name == "Human").GetDropDownData(ECharacterSlot.Hair);
		Assert.Equal(new[] { "Human", "Human1_Hair", "Human2_Hair" }, hairs.Select(d => d.strName));
		character.DoChangeSpriteSlot(ECharacterSlot.Hair, ECharacterSlot.Hair_Back, (CESpriteContainer.SDropDownDataSprite)hairs[2], true);
		Assert.Equal("Human2_Hair", SpriteName(character, ECharacterSlot.Hair));
		Assert.Equal("Human2_Hair_Side", SpriteName(character, ECharacterSlot.Hair_Side));

		// At random from the Elf package: a main hair sprite with its own side part.
		resource.DoChangeCharacterSprite_Random(new List<string> { "Elf" }, character, ECharacterSlot.Hair);
		string hair = SpriteName(character, ECharacterSlot.Hair);
		Assert.Contains(hair, new[] { "Elf1_Hair", "Elf2_Hair" });
		Assert.Equal(hair + "_Side", SpriteName(character, ECharacterSlot.Hair_Side));
	}

	static void Drag(CUGUIInventorySlot from, CUGUIInventorySlot to)
	{
		PointerEventData pointer = new PointerEventData(EventSystem.current) { position = new Vector2(10, 10) };
		from.OnBeginDrag(pointer);
		pointer.position = new Vector2(40, 30);
		from.OnDrag(pointer);
		pointer.pointerCurrentRaycast = new RaycastResult { gameObject = to.gameObject };
		from.OnEndDrag(pointer);
	}

	[Fact]
	public void InventoryItemsMoveToTheEquipPanelAndTradePlaces()
	{
		Open("kit-inventory");
		UGUIInventory_Test inventory = (UGUIInventory_Test)Host.Find("UGUIInventory_Test");
		UGUIInventoryEquip_Test equip = (UGUIInventoryEquip_Test)Host.Find("UGUIInventoryEquip_Test");
		Assert.Equal("Uranos", inventory.GetSlot(1).p_pImage_Item.sprite.name);
		Assert.Null(inventory.GetSlot(2).p_pData);
		Assert.Equal("Airplane_1", inventory.GetSlot(3).p_pImage_Item.sprite.name);

		Drag(inventory.GetSlot(1), equip.GetSlot(0));
		Assert.Null(inventory.GetSlot(1).p_pData);
		Assert.Equal("Uranos", equip.GetSlot(0).p_pData.p_strImageName);

		// Dropped on a full slot, the two items trade places.
		Drag(equip.GetSlot(0), inventory.GetSlot(3));
		Assert.Equal("Uranos", inventory.GetSlot(3).p_pImage_Item.sprite.name);
		Assert.Equal("Airplane_1", equip.GetSlot(0).p_pImage_Item.sprite.name);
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
