/*
 * Draws an on-screen GUI that switches animations and skins on one Spine skeleton, and builds a
 * mutant skin that takes head and eye attachments from one skin and body and legs from another.
 * Start caches the skeleton data's skin list, its count and a small background texture, and OnGUI
 * reads them every frame. Both skin indices cycle over 1 to originalSkinsCount-1, so index 0 is
 * never chosen. Mutate keeps one mutant at a time, copying region attachments through SetAttach
 * and GetAttachFromSkin.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class PetsDemoScript : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	private Skin mutantSkin = null;
	private Texture2D tex = null;

	/// <summary>
	/// Base size in GUI pixels that the controls scale from; for example, each arrow button is
	/// 160*0.25 = 40 pixels square.
	/// </summary>
	float buttonSize = 160;

	ExposedList<Skin> skinsList = new ExposedList<Skin>();
	/// <summary>
	/// Index into skinsList of the skin shown and of the mutant's head.
	/// </summary>
	int currentSkin = 1;
	/// <summary>
	/// Index of the skin that supplies the mutant's body; when it equals currentSkin, no mutation
	/// is chosen.
	/// </summary>
	int mutateSkin = 1;
	/// <summary>
	/// Overwritten in Start, so skins added later fall outside the cycling range.
	/// </summary>
	int originalSkinsCount = 9;

	void Start()
	{
		skinsList = skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true).Skins;
		originalSkinsCount = skinsList.Count;

		// A 1x1 half-transparent black pixel, stretched as the panel background.
		tex = new Texture2D( 1, 1 );
		tex.SetPixel( 0, 0, new Color( 0, 0, 0, 0.5f ) );
		tex.Apply();
	}

	void Update()
	{
	}

	void OnGUI()
	{
		var currentTrack = skeletonAnimation.state.GetCurrent( 0 );
		// Null when track 0 is empty, so no button turns red and any click starts an animation.
		var currentAnim  = currentTrack == null ? null : currentTrack.Animation.Name;
		var currentLook  = skeletonAnimation.skeleton.Skin.Name;
		// The pet is the skin name up to the first '-'; for example, a mutant named "A-Mutant-B"
		// gives "A".
		var currentPet   = currentLook.Split( new char[] {'-'} )[0];

		var buttonStyle  = new GUIStyle( GUI.skin.button );
		var textStyle    = new GUIStyle( GUI.skin.label );
		var backgroundBox = new GUIStyle();

		textStyle.alignment  = TextAnchor.MiddleCenter;
		backgroundBox.normal.background = tex;

		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical( backgroundBox );

			GUILayout.Label( "Select animation :" );

			foreach ( var anim in skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true).Animations )
			{
				// Animations containing "Super" are listed only when their name also contains the
				// current pet.
				if ( anim.Name.Contains("Super") && !anim.Name.Contains(currentPet ) ) { continue; }

				buttonStyle.normal.textColor = anim.Name.Equals(currentAnim) ? Color.red : Color.gray;

				if( GUILayout.Button( anim.Name, buttonStyle, GUILayout.Width(buttonSize), GUILayout.Height(buttonSize*0.15f) ) )
				{
					// Clicking the animation that is already playing does nothing, so it is not
					// restarted.
					if ( string.Compare( anim.Name, currentAnim ) != 0 )
					{
						skeletonAnimation.state.SetAnimation(0, anim.Name, true);
					}
				}
			}

		GUILayout.EndVertical();

		GUILayout.Space( 100 );

		GUILayout.BeginVertical( backgroundBox );
			
			GUILayout.Label( "Skin :" );

			GUILayout.BeginHorizontal();

				if ( GUILayout.Button( " < ", GUILayout.Width(buttonSize*0.25f), GUILayout.Height(buttonSize*0.25f) ) )
				{
					// Wraps from 1 to the last original skin; for example, with 9 skins, index 1
					// goes to 8. Resetting mutateSkin clears the mutation choice.
					if ( (--currentSkin) < 1 ) { currentSkin =  originalSkinsCount-1; }
					mutateSkin = currentSkin;
					SafeSetSkin( skinsList.Items[currentSkin].Name );
				}

				GUILayout.Label( skinsList.Items[currentSkin].Name, textStyle, GUILayout.Width(buttonSize*1.5f), GUILayout.Height(buttonSize*0.25f)  );

				if ( GUILayout.Button( " > ", GUILayout.Width(buttonSize*0.25f), GUILayout.Height(buttonSize*0.25f) ) )
				{
					// Wraps past the last original skin back to 1.
					if ( (++currentSkin) >= originalSkinsCount ) { currentSkin = 1; }
					mutateSkin = currentSkin;
					SafeSetSkin( skinsList.Items[currentSkin].Name );
				}

			GUILayout.EndHorizontal();
			
			GUILayout.Label( "Skin for the mutation :" );

			GUILayout.BeginHorizontal();

				if ( GUILayout.Button( " < ", GUILayout.Width(buttonSize*0.25f), GUILayout.Height(buttonSize*0.25f)  ) )
				{
					if ( (--mutateSkin) < 1 ) { mutateSkin = originalSkinsCount-1; }
					// Rebuilds the mutant from the current skin's head and the newly chosen body
					// skin.
					Mutate( skinsList.Items[currentSkin].Name, skinsList.Items[mutateSkin].Name );
				}

				if ( currentSkin == mutateSkin )
				{
					GUILayout.Label( "Please, select mutation\nif you want", textStyle, GUILayout.Width(buttonSize*1.5f), GUILayout.Height(buttonSize*0.25f)  );
				}
				else
				{
					GUILayout.Label( "Mutant : " + skinsList.Items[currentSkin].Name + " head\nand " + skinsList.Items[mutateSkin].Name + " body", textStyle, GUILayout.Width(buttonSize*1.5f), GUILayout.Height(buttonSize*0.25f)  );
				}

				if ( GUILayout.Button( " > ", GUILayout.Width(buttonSize*0.25f), GUILayout.Height(buttonSize*0.25f) ) )
				{
					if ( (++mutateSkin) >= originalSkinsCount ) { mutateSkin = 1; }
					Mutate( skinsList.Items[currentSkin].Name, skinsList.Items[mutateSkin].Name );
				}

		GUILayout.EndHorizontal();

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// Switches skin and swaps a playing "Super" animation for a looping "Stand_1", because the GUI
	/// lists Super animations only for the matching pet.
	/// </summary>
	void SafeSetSkin( string skinName )
	{
		skeletonAnimation.Skeleton.SetSkin(skinName);

		var currentTrack = skeletonAnimation.state.GetCurrent( 0 );
		if ( currentTrack != null && currentTrack.Animation.Name.Contains("Super") ) { skeletonAnimation.state.SetAnimation(0, "Stand_1", true); }
	}

	/// <summary>
	/// Removes the previous mutant from the skeleton data first, so at most one exists; skins "A"
	/// and "B" give a new skin named "A-Mutant-B".
	/// </summary>
	void Mutate( string skin1, string skin2 )
	{
		if ( mutantSkin != null ) { skeletonAnimation.Skeleton.Data.Skins.Remove( mutantSkin ); mutantSkin = null; }

		Skin someSkin = new Skin( skin1+"-Mutant-"+skin2 );
		SetAttach( skeletonAnimation, someSkin, skin1, "Eye_closed" );
		SetAttach( skeletonAnimation, someSkin, skin1, "Eye_open" );
		SetAttach( skeletonAnimation, someSkin, skin1, "Head" );
		SetAttach( skeletonAnimation, someSkin, skin1, "Head_open" );
		
		SetAttach( skeletonAnimation, someSkin, skin2, "Body" );
		SetAttach( skeletonAnimation, someSkin, skin2, "Leg1" );
		SetAttach( skeletonAnimation, someSkin, skin2, "Leg2" );
		SetAttach( skeletonAnimation, someSkin, skin2, "Leg3" );
		SetAttach( skeletonAnimation, someSkin, skin2, "Leg4" );
		
		skeletonAnimation.Skeleton.Data.Skins.Add( someSkin );
		skeletonAnimation.Skeleton.SetSkin( someSkin );
		// Reapplies the setup pose after the skin change.
		skeletonAnimation.Skeleton.SetSlotsToSetupPose();

		mutantSkin = someSkin;
	}

	/// <summary>
	/// Copies the attachment of slot a_slot from skin fromSkin into a_skin and shows it on that
	/// slot at once. A non-region or missing attachment leaves a_skin unchanged and clears the
	/// slot, and an unknown slot leaves both unchanged.
	/// </summary>
	public static void SetAttach(SkeletonAnimation a_skeleton, Skin a_skin, string fromSkin, string a_slot)
	{
		Slot slot = a_skeleton.skeleton.FindSlot(a_slot);
		int  slotIndex = a_skeleton.skeleton.FindSlotIndex(a_slot);
		Attachment attach = GetAttachFromSkin(a_skeleton, fromSkin, a_slot);
		RegionAttachment attachRegion = attach as RegionAttachment;
		if (slot != null)
		{
			if (attachRegion != null) { a_skin.AddAttachment(slotIndex, a_slot, attachRegion); }
			slot.Attachment = attachRegion;
		}
	}

	/// <summary>
	/// Returns null and logs an error when fromSkin is not in the skeleton data.
	/// </summary>
	static Attachment GetAttachFromSkin(SkeletonAnimation a_skeleton, string fromSkin, string slot)
	{
		Skin skin = a_skeleton.skeleton.data.FindSkin(fromSkin);
		if (skin != null)
		{
			int slotIndex = a_skeleton.skeleton.FindSlotIndex(slot);
			return skin.GetAttachment(slotIndex, slot);
		}

		Debug.LogError("Skeleton " + a_skeleton.skeletonDataAsset.name + " Skin not found " + fromSkin + " for slot " + slot);
		
		return null;
	}
}
