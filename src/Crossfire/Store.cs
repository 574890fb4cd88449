/*
 * Holds a fixed catalog of four victory-point packs in parallel arrays that share one index: SKU,
 * points granted, display price, name and description. The constructor fills every slot and sets
 * each price to ???; nothing in this class updates the prices or hasQueriedPrices.
 */
using UnityEngine;

namespace Crossfire {
public class Store {

	public CrossfireGame game;
	public bool hasQueriedPrices;
	
	public string[] store_price = new string[4];
	public string[] store_name = new string[4];
	public string[] store_desc = new string[4];
	public string[] store_sku = new string[4];
	/// <summary>
	/// The points each pack grants, matched to its SKU by index.
	/// </summary>
	public int[] store_value = new int[4];
	
	
	public Store(CrossfireGame gm) {
		game = gm;

		store_sku[0] = "points1";
		store_value[0] = 1000;
		store_price[0] = "???";
		store_name[0] = "1,000 VICTORY POINTS";
		store_desc[0] = "1,000 VICTORY POINTS FOR PURCHASING UPGRADED FEATURES";

		store_sku[1] = "points2";
		store_value[1] = 5500;
		store_price[1] = "???";
		store_name[1] = "5,500 VICTORY POINTS";
		store_desc[1] = "5,500 VICTORY POINTS FOR PURCHASING UPGRADED FEATURES";

		store_sku[2] = "points3";
		store_value[2] = 15000;
		store_price[2] = "???";
		store_name[2] = "15,000 VICTORY POINTS";
		store_desc[2] = "15,000 VICTORY POINTS FOR PURCHASING UPGRADED FEATURES";

		store_sku[3] = "points4";
		store_value[3] = 100000;
		store_price[3] = "???";
		store_name[3] = "100,000 VICTORY POINTS";
		store_desc[3] = "100,000 VICTORY POINTS FOR PURCHASING UPGRADED FEATURES";


	}
}
}
