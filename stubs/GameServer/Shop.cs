// The game web server stand-in's endpoint for the shop (not that server): the purchases the game
// reports once the store has taken the payment (updateShop.php), counted per product with the account.
using System.Collections.Generic;
using LitJson;

public static partial class GameServer
{
	/// <summary>Counts one more purchase of the product (shop) for the id; answers the count so far.</summary>
	static JsonData UpdateShop(Dictionary<string, string> form)
	{
		string id = Field(form, "id"), shop = Field(form, "shop");
		if (id.Length == 0 || shop.Length == 0) return Answer("error", 1);
		JsonData bought = Child(FindAccount(id) ?? NewAccount(id), "shop");
		int count = (bought.ContainsKey(shop) ? (int)Number((string)bought[shop]) : 0) + 1;
		bought[shop] = count.ToString();
		return Answer("error", 0, "count", count);
	}
}
