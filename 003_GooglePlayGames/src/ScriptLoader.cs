/*
 * Reads game data tables from XML text assets under Resources and fills lists and dictionaries
 * that the caller supplies with typed records. Each method loads one asset and selects its record
 * nodes by XPath. It then uses reflection over the record type's public fields. When a child
 * element has the field's name, its text goes to XmlSerialize.SetField. When that element is
 * missing, the field's current value is written back as a string, so constructor defaults survive.
 * Fields of a generic List type are filled from repeated child elements, parsed the same way into
 * a second record type. The Load methods only append, so calling one twice adds its records twice.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

using System.Reflection;

public class ScriptLoader
{
	/// <summary>
	/// Walks Root/UPGRADE, then each node's RATING children, then each RATING's list children, and
	/// adds one LegendItemScript per list node to scripts[(ItemParts)i], where i is the UPGRADE
	/// position. The RATING position is not used in the key, so every rating under one UPGRADE goes
	/// into the same list. For example, the list nodes under the second UPGRADE go to (ItemParts)1.
	/// The dictionary must already hold a list for every such key, or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	public void LoadLegendItemScript(Dictionary<ItemParts, List<LegendItemScript>> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		// The field list is fetched once per call and reused for every record.
		FieldInfo[] fields = typeof(LegendItemScript).GetFields();

		// If the asset is missing, Resources.Load returns null, the cast keeps the null, and
		// data.text throws NullReferenceException.
		var data = (TextAsset)Resources.Load("Xml/LegendItemScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/UPGRADE");
		for (int i = 0; i < itemList.Count; ++i)
		{
			XmlNode node = itemList[i];
			XmlNodeList ratinglist = node.SelectNodes("RATING");
			for (int j = 0; j < ratinglist.Count; ++j)
			{
				XmlNodeList itlist = ratinglist[j].SelectNodes("list");
				for (int k = 0; k < itlist.Count; ++k)
				{
					XmlNode inode = itlist[k];
					LegendItemScript script = new LegendItemScript();
					for (int m = 0; m < fields.Length; ++m)
					{
						// SelectSingleNode returns the first child with this name, so when an
						// element is repeated only its first value is used.
						XmlNode itemIndex = inode.SelectSingleNode(fields[m].Name);
						// With no matching element, the field keeps the value the constructor gave
						// it, sent back through SetField as text.
						if (itemIndex == null)
						{
							object value = fields[m].GetValue(script);
							// A string field with no default is null, so it is turned into an
							// empty string here to keep ToString from throwing.
							if (value == null)
								value = string.Empty;

							serializer.SetField(value.ToString(), fields[m], script);
							continue;
						}

						string str = itemIndex.InnerText;
						serializer.SetField(str, fields[m], script);
					}

					scripts[(ItemParts)i].Add(script);
				}
			}
		}
	}

	/// <summary>
	/// Builds one MakingItemScript per Root/INFO node and appends it in document order. A field
	/// whose type is a generic List makes the loader read every list child as a RewardScript and
	/// add it to mscript.list, which the new object must already have created.
	/// </summary>
	public void LoadMakingItemScript(List<MakingItemScript> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(MakingItemScript).GetFields();
		FieldInfo[] fields2 = typeof(RewardScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/MakingItemScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/INFO");
		foreach (XmlNode node in itemList)
		{
			MakingItemScript mscript = new MakingItemScript();
			for (int m = 0; m < fields.Length; ++m)
			{
				// Only the short type name is compared, so a List field of any element type takes
				// this branch, and the branch always adds to the list member.
				if (fields[m].FieldType.Name == "List`1")
				{
					XmlNodeList itlist = node.SelectNodes("list");
					foreach (XmlNode inode in itlist)
					{
						RewardScript script = new RewardScript();
						for (int m2 = 0; m2 < fields2.Length; ++m2)
						{
							XmlNode itemIndex = inode.SelectSingleNode(fields2[m2].Name);
							if (itemIndex == null)
							{
								object value = fields2[m2].GetValue(script);

								serializer.SetField(value.ToString(), fields2[m2], script);
								continue;
							}

							string str = itemIndex.InnerText;
							serializer.SetField(str, fields2[m2], script);
						}

						mscript.list.Add(script);
					}
					// The continue skips the plain-element lookup, because a list field is filled
					// from the repeated list children instead of one element of its own name.
					continue;
				}
				
				var itemIndex2 = node.SelectSingleNode(fields[m].Name);
				if (itemIndex2 == null)
				{
					object value = fields[m].GetValue(mscript);

					serializer.SetField(value.ToString(), fields[m], mscript);
					continue;
				}
				
				string str2 = itemIndex2.InnerText;
				serializer.SetField(str2, fields[m], mscript);
			}

			scripts.Add(mscript);
		}
	}

	/// <summary>
	/// Follows the same two-level pattern as LoadMakingItemScript: each Root/TOWER node of
	/// towerScript becomes a TowerScript, and its list children become SpawnScript entries.
	/// </summary>
	public void LoadTower(List<TowerScript> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(TowerScript).GetFields();
		FieldInfo[] fields2 = typeof(SpawnScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/towerScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/TOWER");
		foreach (XmlNode node in itemList)
		{
			TowerScript mscript = new TowerScript();
			for (int m = 0; m < fields.Length; ++m)
			{
				if (fields[m].FieldType.Name == "List`1")
				{
					XmlNodeList itlist = node.SelectNodes("list");
					foreach (XmlNode inode in itlist)
					{
						SpawnScript script = new SpawnScript();
						for (int m2 = 0; m2 < fields2.Length; ++m2)
						{
							XmlNode itemIndex = inode.SelectSingleNode(fields2[m2].Name);
							if (itemIndex == null)
							{
								object value = fields2[m2].GetValue(script);

								serializer.SetField(value.ToString(), fields2[m2], script);
								continue;
							}

							string str = itemIndex.InnerText;
							serializer.SetField(str, fields2[m2], script);
						}

						mscript.list.Add(script);
					}
					continue;
				}
				
				var itemIndex2 = node.SelectSingleNode(fields[m].Name);
				if (itemIndex2 == null)
				{
					object value = fields[m].GetValue(mscript);

					serializer.SetField(value.ToString(), fields[m], mscript);
					continue;
				}
				
				string str2 = itemIndex2.InnerText;
				serializer.SetField(str2, fields[m], mscript);
			}

			scripts.Add(mscript);
		}
	}

	/// <summary>
	/// Reads the asset named by s under Xml/, so this one method can load more than one percent
	/// table. Each Root/PERCENT node becomes a StageRewardPercentSetScript, and its list children
	/// become StageRewardPercentScript entries. A node with no list children adds nothing to the
	/// list.
	/// </summary>
	public void LoadStageRewardPercent(List<StageRewardPercentSetScript> scripts, string s)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(StageRewardPercentSetScript).GetFields();
		FieldInfo[] fields2 = typeof(StageRewardPercentScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/" + s);
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/PERCENT");
		foreach (XmlNode node in itemList)
		{
			StageRewardPercentSetScript mscript = new StageRewardPercentSetScript();
			for (int m = 0; m < fields.Length; ++m)
			{
				if (fields[m].FieldType.Name == "List`1")
				{
					XmlNodeList itlist = node.SelectNodes("list");
					foreach (XmlNode inode in itlist)
					{
						StageRewardPercentScript script = new StageRewardPercentScript();
						for (int m2 = 0; m2 < fields2.Length; ++m2)
						{
							XmlNode itemIndex = inode.SelectSingleNode(fields2[m2].Name);
							if (itemIndex == null)
							{
								object value = fields2[m2].GetValue(script);
								// StageRewardPercentScript has name, nameEng and nameJap strings
								// that start null, so a missing one is sent to SetField as an
								// empty string.
								if (value == null)
									value = string.Empty;

								serializer.SetField(value.ToString(), fields2[m2], script);
								continue;
							}

							string str = itemIndex.InnerText;
							serializer.SetField(str, fields2[m2], script);
						}

						mscript.list.Add(script);
					}
					continue;
				}

				var itemIndex2 = node.SelectSingleNode(fields[m].Name);
				if (itemIndex2 == null)
				{
					object value = fields[m].GetValue(mscript);

					serializer.SetField(value.ToString(), fields[m], mscript);
					continue;
				}
				
				string str2 = itemIndex2.InnerText;
				serializer.SetField(str2, fields[m], mscript);
			}

			scripts.Add(mscript);
		}
	}
	
	/// <summary>
	/// Reads Root/COLLECTION records from collectionScript into CollectionScript objects and parses
	/// their list children as CollectionItemScript entries. Here the empty-string substitution
	/// applies to the outer record's fields.
	/// </summary>
	public void LoadCollection(List<CollectionScript> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(CollectionScript).GetFields();
		FieldInfo[] fields2 = typeof(CollectionItemScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/collectionScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/COLLECTION");
		foreach (XmlNode node in itemList)
		{
			CollectionScript mscript = new CollectionScript();
			for (int m = 0; m < fields.Length; ++m)
			{
				if (fields[m].FieldType.Name == "List`1")
				{
					XmlNodeList itlist = node.SelectNodes("list");
					foreach (XmlNode inode in itlist)
					{
						CollectionItemScript script = new CollectionItemScript();
						for (int m2 = 0; m2 < fields2.Length; ++m2)
						{
							XmlNode itemIndex = inode.SelectSingleNode(fields2[m2].Name);
							if (itemIndex == null)
							{
								object value = fields2[m2].GetValue(script);

								serializer.SetField(value.ToString(), fields2[m2], script);
								continue;
							}

							string str = itemIndex.InnerText;
							serializer.SetField(str, fields2[m2], script);
						}

						mscript.list.Add(script);
					}
					continue;
				}
				
				var itemIndex2 = node.SelectSingleNode(fields[m].Name);
				if (itemIndex2 == null)
				{
					object value = fields[m].GetValue(mscript);
					if (value == null)
						value = string.Empty;

					serializer.SetField(value.ToString(), fields[m], mscript);
					continue;
				}
				
				string str2 = itemIndex2.InnerText;
				serializer.SetField(str2, fields[m], mscript);
			}

			scripts.Add(mscript);
		}
	}

	/// <summary>
	/// Uses the same three-level walk as LoadLegendItemScript, but keyed by rating. The position i
	/// of each Root/UPGRADE node is cast to ItemRating, so the nodes must appear in the enum's
	/// order. Every list node under any RATING child of one UPGRADE goes into that one list.
	/// </summary>
	public void LoadItemUpgrade(Dictionary<ItemRating, List<ItemUpgradeScript>> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(ItemUpgradeScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/itemUpgradeScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/UPGRADE");
		for (int i = 0; i < itemList.Count; ++i)
		{
			XmlNode node = itemList[i];
			XmlNodeList ratinglist = node.SelectNodes("RATING");
			for (int j = 0; j < ratinglist.Count; ++j)
			{
				XmlNodeList itlist = ratinglist[j].SelectNodes("list");
				for (int k = 0; k < itlist.Count; ++k)
				{
					XmlNode inode = itlist[k];
					ItemUpgradeScript script = new ItemUpgradeScript();
					for (int m = 0; m < fields.Length; ++m)
					{
						XmlNode itemIndex = inode.SelectSingleNode(fields[m].Name);
						if (itemIndex == null)
						{
							object value = fields[m].GetValue(script);

							serializer.SetField(value.ToString(), fields[m], script);
							continue;
						}

						string str = itemIndex.InnerText;
						serializer.SetField(str, fields[m], script);
					}

					scripts[(ItemRating)i].Add(script);
				}
			}
		}
	}

	/// <summary>
	/// Loads Xml/Stage/ plus scriptStr, so each stage file is read by its own call. Each Root/STAGE
	/// node becomes a StageScript, and its list children become SpawnScript entries, the same inner
	/// type LoadTower uses.
	/// </summary>
	public void LoadStage(List<StageScript> scripts, string scriptStr)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(StageScript).GetFields();
		FieldInfo[] fields2 = typeof(SpawnScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/Stage/" + scriptStr);
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/STAGE");
		foreach (XmlNode node in itemList)
		{
			StageScript mscript = new StageScript();
			for (int m = 0; m < fields.Length; ++m)
			{
				if (fields[m].FieldType.Name == "List`1")
				{
					XmlNodeList itlist = node.SelectNodes("list");
					foreach (XmlNode inode in itlist)
					{
						SpawnScript script = new SpawnScript();
						for (int m2 = 0; m2 < fields2.Length; ++m2)
						{
							XmlNode itemIndex = inode.SelectSingleNode(fields2[m2].Name);
							if (itemIndex == null)
							{
								object value = fields2[m2].GetValue(script);

								serializer.SetField(value.ToString(), fields2[m2], script);
								continue;
							}

							string str = itemIndex.InnerText;
							serializer.SetField(str, fields2[m2], script);
						}

						mscript.list.Add(script);
					}
					continue;
				}
				
				var itemIndex2 = node.SelectSingleNode(fields[m].Name);
				if (itemIndex2 == null)
				{
					object value = fields[m].GetValue(mscript);

					serializer.SetField(value.ToString(), fields[m], mscript);
					continue;
				}
				
				string str2 = itemIndex2.InnerText;
				serializer.SetField(str2, fields[m], mscript);
			}

			scripts.Add(mscript);
		}
	}
	
	/// <summary>
	/// Walks Root/MAKING, then RATING, then list to build MakingDummyScript entries; inside each
	/// entry a generic List field pulls in every matlist child as a MakingScript. Each entry goes
	/// to scripts[(ItemParts)i][j], so the dictionary needs a key for each MAKING position. Each of
	/// its lists also needs at least as many rating groups as that node has RATING children. For
	/// example, a list node under the third RATING of the first MAKING goes to
	/// scripts[(ItemParts)0][2].list.
	/// </summary>
	public void LoadMaking(Dictionary<ItemParts, List<MakingItemRatingScript>> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(MakingDummyScript).GetFields();
		FieldInfo[] fields2 = typeof(MakingScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/makingScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/MAKING");
		for (int i = 0; i < itemList.Count; ++i)
		{
			XmlNode node = itemList[i];
			XmlNodeList ratinglist = node.SelectNodes("RATING");
			for (int j = 0; j < ratinglist.Count; ++j)
			{
				XmlNodeList itlist = ratinglist[j].SelectNodes("list");
				for (int k = 0; k < itlist.Count; ++k)
				{
					XmlNode inode = itlist[k];
					MakingDummyScript script = new MakingDummyScript();
					for (int m = 0; m < fields.Length; ++m)
					{
						if (fields[m].FieldType.Name == "List`1")
						{
							// Material rows use the element name matlist, which keeps them apart
							// from the list elements that hold the entries one level up.
							XmlNodeList mlist = inode.SelectNodes("matlist");
							foreach (XmlNode l in mlist)
							{
								MakingScript mscript = new MakingScript();
								for (int m2 = 0; m2 < fields2.Length; ++m2)
								{
									XmlNode itemIndex = l.SelectSingleNode(fields2[m2].Name);
									if (itemIndex == null)
									{
										object value = fields2[m2].GetValue(mscript);

										serializer.SetField(value.ToString(), fields2[m2], mscript);
										continue;
									}

									string str = itemIndex.InnerText;
									serializer.SetField(str, fields2[m2], mscript);
								}

								script.list.Add(mscript);
							}
							continue;
						}
						
						XmlNode itemIndex2 = inode.SelectSingleNode(fields[m].Name);
						if (itemIndex2 == null)
						{
							object value = fields[m].GetValue(script);

							serializer.SetField(value.ToString(), fields[m], script);
							continue;
						}
						
						string str2 = itemIndex2.InnerText;
						serializer.SetField(str2, fields[m], script);
					}

					scripts[(ItemParts)i][j].list.Add(script);
				}
			}
		}
	}

	/// <summary>
	/// Walks Root/ITEM, then RATING, then list to build ItemScript records and stores each in
	/// scripts[(ItemParts)i][j].list, where i is the ITEM position and j is the RATING position.
	/// The ItemRatingScript at index j must already exist in that part's list. Image and name
	/// strings start null, hence the empty-string substitution below.
	/// </summary>
	public void LoadItem(Dictionary<ItemParts, List<ItemRatingScript>> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(ItemScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/itemScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/ITEM");
		for (int i = 0; i < itemList.Count; ++i)
		{
			XmlNode node = itemList[i];
			XmlNodeList ratinglist = node.SelectNodes("RATING");
			for (int j = 0; j < ratinglist.Count; ++j)
			{
				XmlNodeList itlist = ratinglist[j].SelectNodes("list");
				for (int k = 0; k < itlist.Count; ++k)
				{
					XmlNode inode = itlist[k];
					ItemScript script = new ItemScript();
					for (int m = 0; m < fields.Length; ++m)
					{
						XmlNode itemIndex = inode.SelectSingleNode(fields[m].Name);
						if (itemIndex == null)
						{
							object value = fields[m].GetValue(script);
							if (value == null)
								value = string.Empty;

							serializer.SetField(value.ToString(), fields[m], script);
							continue;
						}

						string str = itemIndex.InnerText;
						serializer.SetField(str, fields[m], script);
					}

					scripts[(ItemParts)i][j].list.Add(script);
				}
			}
		}
	}

	/// <summary>
	/// Reads Xml/ItemSetScript and uses the ITEM position i directly as the int key and the RATING
	/// position j as an index into that key's list. Each SetAbilityScript is appended to
	/// scripts[i][j].list. For example, two ITEM nodes need keys 0 and 1 to be present already.
	/// </summary>
	public void LoadItemSet(Dictionary<int, List<ItemSetScript>> scripts)
	{
		XmlDocument xmlDocument = new XmlDocument();
		XmlSerialize serializer = new XmlSerialize();

		FieldInfo[] fields = typeof(SetAbilityScript).GetFields();

		var data = (TextAsset)Resources.Load("Xml/ItemSetScript");
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/ITEM");
		for (int i = 0; i < itemList.Count; ++i)
		{
			XmlNode node = itemList[i];
			XmlNodeList ratinglist = node.SelectNodes("RATING");
			for (int j = 0; j < ratinglist.Count; ++j)
			{
				XmlNodeList itlist = ratinglist[j].SelectNodes("list");
				for (int k = 0; k < itlist.Count; ++k)
				{
					XmlNode inode = itlist[k];
					SetAbilityScript script = new SetAbilityScript();
					for (int m = 0; m < fields.Length; ++m)
					{
						XmlNode itemIndex = inode.SelectSingleNode(fields[m].Name);
						if (itemIndex == null)
						{
							object value = fields[m].GetValue(script);

							serializer.SetField(value.ToString(), fields[m], script);
							continue;
						}

						string str = itemIndex.InnerText;
						serializer.SetField(str, fields[m], script);
					}

					scripts[i][j].list.Add(script);
				}
			}
		}
	}

	/// <summary>
	/// Generic loader that only passes the call to XmlSerialize.XmlLoad with a new serializer;
	/// addfolder defaults to an empty string.
	/// </summary>
	private void XmlLoad<T>(List<T> scripts, string scriptName, string addfolder = "") where T : new()
	{
		XmlSerialize serializer = new XmlSerialize();
		serializer.XmlLoad<T>(scripts, scriptName, addfolder);
	}
}
