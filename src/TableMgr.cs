/*
 * Reads the game's CSV tables into arrays of row classes, setting each row's fields from the
 * matching header names. It also restores the user's saved state into Constant.Instance. Saving
 * goes the other way: Constant's JSON plus CreateDB is AES-encrypted, Base64-encoded and stored in
 * PlayerPrefs under "user". LoadAll must run before any table lookup, since the arrays stay null
 * until it does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// The game's tables, read from the CSV text assets under Resources/Table, and the user's saved state.
public static class TableMgr
{
	public class ItemConsumable
	{
		public int ItemType, RecoveryRate, EffectIndex;
		public float ServiceTime;
		public int PriceGold, PriceM, Gold, Mmoney;
		public string name, description;
	}

	public class ShopExchange { public int ItemIndex, Price_Gold; }
	public class ShopFighter { public int FighterIndex, Price_Gold, Price_M; }

	public class Fighter
	{
		public int HP, BombLoad, RocketLoad, FlechetteLoad;
		public float FlechCoolTime, Speed;
	}

	public class TextUI
	{
		public int id;
		public string text;
	}

	public static ItemConsumable[] item_consumable;
	public static ShopExchange[] shop_exchange;
	public static ShopFighter[] shop_fighter;
	public static Fighter[] fighter;
	/// <summary>
	/// Text_UIGetText throws for an id that is not in the table.
	/// </summary>
	static Dictionary<int, string> text_ui;

	// 1 until the camp popup is confirmed, then 2.
	public static int choice_camp_pop = 1;

	// Our own save format: the user's state, AES-encrypted under this key.
	static byte[] saveKey = Encoding.UTF8.GetBytes("ww1-ui-save-key!");

	public static void LoadAll()
	{
		item_consumable = Load<ItemConsumable>("item_consumable");
		shop_exchange = Load<ShopExchange>("shop_exchange");
		shop_fighter = Load<ShopFighter>("shop_fighter");
		fighter = Load<Fighter>("fighter");
		// ToDictionary throws if two rows share an id.
		text_ui = Load<TextUI>("text_ui").ToDictionary(t => t.id, t => t.text);

		if (PlayerPrefs.HasKey("user"))
		{
			// The same key bytes must go in here as in SaveForEncrypt, or decryption fails. An
			// unreadable save also throws.
			byte[] save = Cipher().DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString("user")), saveKey);
			foreach (JsonProperty p in JsonDocument.Parse(save).RootElement.EnumerateObject())
			{
				// The names come from the saved JSON, CreateDB included. A name that is not a
				// field of Constant makes GetField return null, and SetValue then throws.
				FieldInfo field = typeof(Constant).GetField(p.Name);
				field.SetValue(Constant.Instance, p.Value.Deserialize(field.FieldType));
			}
		}
		// A saved value wins; otherwise the current value, 1 at first, is kept.
		choice_camp_pop = PlayerPrefs.GetInt("choice_camp_pop", choice_camp_pop);
	}

	// Rows of a table: each column sets the row's field of the same name.
	static T[] Load<T>(string name) where T : new()
	{
		// Blank lines and a trailing \r are dropped, so CRLF files parse the same. The first
		// remaining line is the header, for example "HP,Speed".
		string[] lines = Resources.Load<TextAsset>("Table/" + name).text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToArray();
		string[] header = lines[0].Split(',');
		return lines.Skip(1).Select(line =>
		{
			T row = new T();
			string[] cells = line.Split(',');
			for (int i = 0; i < header.Length; i++)
			{
				FieldInfo field = typeof(T).GetField(header[i]);
				// Invariant culture makes "1.5" parse the same in any locale. A row with fewer
				// cells than the header throws, and any extra cells are ignored.
				field.SetValue(row, Convert.ChangeType(cells[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			return row;
		}).ToArray();
	}

	public static string Text_UIGetText(int id) { return text_ui[id]; }
	public static string Item_Consumable_Name(int idx) { return item_consumable[idx].name; }
	public static string Item_Consumable_Desc(int idx) { return item_consumable[idx].description; }

	static Aes Cipher()
	{
		Aes aes = Aes.Create();
		// The key's byte length must be a valid AES size of 16, 24 or 32.
		aes.Key = saveKey;
		return aes;
	}

	public static void SaveForEncrypt(bool flush)
	{
		// Starting from GetUserStr keeps the save in step with Constant's user fields, and
		// CreateDB is added because that list does not hold it.
		JsonObject save = JsonNode.Parse(Constant.Instance.GetUserStr()).AsObject();
		save["CreateDB"] = Constant.Instance.CreateDB;
		byte[] plain = Encoding.UTF8.GetBytes(save.ToJsonString());
		PlayerPrefs.SetString("user", Convert.ToBase64String(Cipher().EncryptCbc(plain, saveKey)));
		// With flush false, the value waits in PlayerPrefs until a later PlayerPrefs.Save.
		if (flush)
			PlayerPrefs.Save();
	}

	public static void SaveForPrefs()
	{
		PlayerPrefs.SetInt("choice_camp_pop", choice_camp_pop);
		PlayerPrefs.Save();
	}
}
