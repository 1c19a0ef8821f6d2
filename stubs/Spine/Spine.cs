// Stand-in for the Spine runtime (spine-csharp 3.7, not Spine itself): skeleton data (slots, skins
// with their attachments, animations with their durations), a skeleton posed by a skin, and an
// animation state whose tracks play for the animation's duration. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
	public class ExposedList<T> : IEnumerable<T>
	{
		public T[] Items;
		public int Count;

		public ExposedList() : this(4) { }
		public ExposedList(int capacity) { Items = new T[capacity]; }

		public void Add(T item)
		{
			if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Count * 2));
			Items[Count++] = item;
		}

		public bool Remove(T item)
		{
			int index = Array.IndexOf(Items, item, 0, Count);
			if (index < 0) return false;
			Count--;
			Array.Copy(Items, index + 1, Items, index, Count - index);
			Items[Count] = default(T);
			return true;
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++) yield return Items[i];
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public abstract class Attachment
	{
		public string Name { get; private set; }
		protected Attachment(string name) { Name = name; }
		public override string ToString() { return Name; }
	}

	public class RegionAttachment : Attachment
	{
		public string Path { get; set; }
		public RegionAttachment(string name) : base(name) { Path = name; }
	}

	public class Skin
	{
		readonly Dictionary<KeyValuePair<int, string>, Attachment> attachments = new Dictionary<KeyValuePair<int, string>, Attachment>();

		public string Name { get; private set; }
		public Skin(string name) { Name = name; }

		public void AddAttachment(int slotIndex, string name, Attachment attachment)
		{
			attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
		}

		public Attachment GetAttachment(int slotIndex, string name)
		{
			Attachment attachment;
			attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out attachment);
			return attachment;
		}

		/// <summary>Shows this skin's attachment in each slot where the old skin's attachment was shown.</summary>
		internal void AttachAll(Skeleton skeleton, Skin oldSkin)
		{
			foreach (KeyValuePair<KeyValuePair<int, string>, Attachment> entry in oldSkin.attachments)
			{
				Slot slot = skeleton.Slots.Items[entry.Key.Key];
				if (slot.Attachment != entry.Value) continue;
				Attachment attachment = GetAttachment(entry.Key.Key, entry.Key.Value);
				if (attachment != null) slot.Attachment = attachment;
			}
		}

		public override string ToString() { return Name; }
	}

	public class SlotData
	{
		public int Index { get; private set; }
		public string Name { get; private set; }
		/// <summary>The attachment shown in the setup pose, or null.</summary>
		public string AttachmentName { get; set; }

		public SlotData(int index, string name)
		{
			Index = index;
			Name = name;
		}
	}

	public class Slot
	{
		public SlotData Data { get; private set; }
		public Attachment Attachment { get; set; }
		public Slot(SlotData data) { Data = data; }
	}

	public class Animation
	{
		public string Name { get; private set; }
		public float Duration { get; set; }

		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}
	}

	public class SkeletonData
	{
		public string Name { get; set; }
		public ExposedList<SlotData> Slots { get; private set; }
		public ExposedList<Skin> Skins { get; private set; }
		public Skin DefaultSkin { get; set; }
		public ExposedList<Animation> Animations { get; private set; }
		/// <summary>Stand-in only: data made for an asset that nothing was wired to (art is missing).
		/// An animation it does not hold comes into being, one second long, when a caller names it.</summary>
		public bool placeholder;

		public SkeletonData()
		{
			Slots = new ExposedList<SlotData>();
			Skins = new ExposedList<Skin>();
			Animations = new ExposedList<Animation>();
		}

		public Skin FindSkin(string skinName)
		{
			foreach (Skin skin in Skins)
				if (skin.Name == skinName) return skin;
			return null;
		}

		public Animation FindAnimation(string animationName)
		{
			foreach (Animation animation in Animations)
				if (animation.Name == animationName) return animation;
			if (!placeholder) return null;
			Animation made = new Animation(animationName, 1f);
			Animations.Add(made);
			return made;
		}

		public int FindSlotIndex(string slotName)
		{
			for (int i = 0; i < Slots.Count; i++)
				if (Slots.Items[i].Name == slotName) return i;
			return -1;
		}
	}

	public class Skeleton
	{
		/// <summary>Internal in spine-csharp; the game reads it, so the stand-in makes it public.</summary>
		public SkeletonData data;
		Skin skin;

		public SkeletonData Data { get { return data; } }
		public ExposedList<Slot> Slots { get; private set; }
		public Skin Skin { get { return skin; } set { SetSkin(value); } }

		public Skeleton(SkeletonData data)
		{
			if (data == null) throw new ArgumentNullException("data", "data cannot be null.");
			this.data = data;
			Slots = new ExposedList<Slot>();
			foreach (SlotData slotData in data.Slots) Slots.Add(new Slot(slotData));
			SetSlotsToSetupPose();
		}

		public Slot FindSlot(string slotName)
		{
			foreach (Slot slot in Slots)
				if (slot.Data.Name == slotName) return slot;
			return null;
		}

		public int FindSlotIndex(string slotName) { return data.FindSlotIndex(slotName); }

		public void SetSkin(string skinName)
		{
			Skin found = data.FindSkin(skinName);
			if (found == null) throw new ArgumentException("Skin not found: " + skinName, "skinName");
			SetSkin(found);
		}

		/// <summary>With a skin shown already, the new one replaces its attachments; otherwise each slot
		/// shows the new skin's attachment for its setup attachment.</summary>
		public void SetSkin(Skin newSkin)
		{
			if (newSkin != null)
			{
				if (skin != null) newSkin.AttachAll(this, skin);
				else
					for (int i = 0; i < Slots.Count; i++)
					{
						string name = Slots.Items[i].Data.AttachmentName;
						if (name == null) continue;
						Attachment attachment = newSkin.GetAttachment(i, name);
						if (attachment != null) Slots.Items[i].Attachment = attachment;
					}
			}
			skin = newSkin;
		}

		public Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			if (skin != null)
			{
				Attachment attachment = skin.GetAttachment(slotIndex, attachmentName);
				if (attachment != null) return attachment;
			}
			return data.DefaultSkin != null ? data.DefaultSkin.GetAttachment(slotIndex, attachmentName) : null;
		}

		public void SetSlotsToSetupPose()
		{
			for (int i = 0; i < Slots.Count; i++)
			{
				string name = Slots.Items[i].Data.AttachmentName;
				Slots.Items[i].Attachment = name == null ? null : GetAttachment(i, name);
			}
		}
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; set; }
		public float AnimationStart { get; set; }
		public float AnimationEnd { get; set; }
		/// <summary>True once the animation has played to its end (a loop: once it has gone round once).</summary>
		public bool IsComplete { get { return TrackTime >= AnimationEnd - AnimationStart; } }
	}

	public class AnimationState
	{
		readonly SkeletonData data;
		readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();

		public AnimationState(SkeletonData data) { this.data = data; }

		public ExposedList<TrackEntry> Tracks { get { return tracks; } }

		/// <summary>Null when nothing plays on that track.</summary>
		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			TrackEntry entry = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop, AnimationEnd = animation.Duration };
			while (tracks.Count <= trackIndex) tracks.Add(null);
			tracks.Items[trackIndex] = entry;
			return entry;
		}

		/// <summary>Advances every track; an animation played once holds its last pose at its end.</summary>
		public void Update(float delta)
		{
			foreach (TrackEntry entry in tracks)
			{
				if (entry == null) continue;
				entry.TrackTime += delta;
				if (!entry.Loop && entry.TrackTime > entry.AnimationEnd) entry.TrackTime = entry.AnimationEnd;
			}
		}
	}
}
