// Stand-in for the Spine runtime for Unity (spine-unity 3.7, not Spine itself): a skeleton data
// asset read from a Spine JSON export (slots, skins of region attachments, animations, whose
// duration is their last key's time); a renderer holding the skeleton; an animation component
// whose state advances each frame. Nothing is drawn. Art is missing: an asset that no skeleton
// file was wired to holds the skeleton that ships with the game's data, the pets
// (Resources/Spine/pets.json), and makes up, one second long, any animation it is asked for.
using System;
using System.Collections;
using System.Globalization;
using LitJson;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : UnityEngine.Object
	{
		public const string PlaceholderSkeleton = "Spine/pets";

		public TextAsset skeletonJSON;
		SkeletonData skeletonData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (skeletonData != null) return skeletonData;
			TextAsset json = skeletonJSON ?? Resources.Load<TextAsset>(PlaceholderSkeleton);
			skeletonData = json == null ? new SkeletonData() : Read(json.text);
			skeletonData.Name = name;
			skeletonData.placeholder = skeletonJSON == null;
			return skeletonData;
		}

		/// <summary>The parts of a Spine 3.7 JSON export that the stand-in keeps.</summary>
		static SkeletonData Read(string text)
		{
			JsonData root = JsonMapper.ToObject(text);
			SkeletonData data = new SkeletonData();
			if (root.ContainsKey("slots"))
				foreach (JsonData slotMap in root["slots"])
					data.Slots.Add(new SlotData(data.Slots.Count, (string)slotMap["name"]) {
						AttachmentName = slotMap.ContainsKey("attachment") ? (string)slotMap["attachment"] : null
					});
			if (root.ContainsKey("skins"))
				foreach (string skinName in ((IDictionary)root["skins"]).Keys)
				{
					Skin skin = new Skin(skinName);
					JsonData skinMap = root["skins"][skinName];
					foreach (string slotName in ((IDictionary)skinMap).Keys)
					{
						int slotIndex = data.FindSlotIndex(slotName);
						foreach (string attachmentName in ((IDictionary)skinMap[slotName]).Keys)
						{
							JsonData map = skinMap[slotName][attachmentName];
							string regionName = map.ContainsKey("name") ? (string)map["name"] : attachmentName;
							RegionAttachment region = new RegionAttachment(regionName);
							if (map.ContainsKey("path")) region.Path = (string)map["path"];
							skin.AddAttachment(slotIndex, attachmentName, region);
						}
					}
					data.Skins.Add(skin);
					if (skinName == "default") data.DefaultSkin = skin;
				}
			if (root.ContainsKey("animations"))
				foreach (string animationName in ((IDictionary)root["animations"]).Keys)
					data.Animations.Add(new Animation(animationName, LastTime(root["animations"][animationName])));
			return data;
		}

		static float LastTime(JsonData map)
		{
			float last = 0;
			if (map == null || !(map.IsObject || map.IsArray)) return last;
			if (map.IsArray)
			{
				foreach (JsonData item in map) last = Math.Max(last, LastTime(item));
				return last;
			}
			foreach (string key in ((IDictionary)map).Keys)
			{
				JsonData value = map[key];
				if (key == "time" && value != null)
					last = Math.Max(last, (float)(value.IsDouble ? (double)value : value.IsLong ? (long)value : (int)value));
				else last = Math.Max(last, LastTime(value));
			}
			return last;
		}
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName = "default";
		[NonSerialized] public Skeleton skeleton;
		[NonSerialized] public bool valid;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
		public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

		public virtual void Awake() { Initialize(false); }

		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
			valid = true;
		}
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		[NonSerialized] public AnimationState state;
		[SerializeField] protected string _animationName;
		public bool loop;
		public float timeScale = 1;

		public AnimationState AnimationState { get { Initialize(false); return state; } }

		/// <summary>The animation on track 0; setting it plays that one from its start.</summary>
		public string AnimationName
		{
			get
			{
				TrackEntry entry = valid ? state.GetCurrent(0) : null;
				return entry == null ? _animationName : entry.Animation.Name;
			}
			set
			{
				_animationName = value;
				if (valid && !string.IsNullOrEmpty(value)) state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			base.Initialize(overwrite);
			SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
			state = new AnimationState(data);
			// A placeholder object (its prefab is missing) starts as such a prefab is set up: looping the
			// skeleton's first animation.
			if (string.IsNullOrEmpty(_animationName) && gameObject.placeholder && data.placeholder && data.Animations.Count > 0)
			{
				_animationName = data.Animations.Items[0].Name;
				loop = true;
			}
			if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		public virtual void Update()
		{
			if (valid) state.Update(Time.deltaTime * timeScale);
		}
	}
}
