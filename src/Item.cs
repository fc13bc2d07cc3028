/*
 * Static catalogue of every item. Each entry pairs an ItemID with a 2D skin name and, for items
 * made from others, the ids of the two items it is made from. Lookups scan the table in order and
 * return the first entry with the requested id, so only the first entry for an id is ever found.
 * Both the entries and the array are shared by every caller.
 */
using UnityEngine;

public class Item 
{
	/// <summary>
	/// Key that GetItem matches on. Each entry in the table carries a distinct id.
	/// </summary>
	public ItemID       id;
	/// <summary>
	/// Skin name for the 2D view. Two entries may share one, as BATTERY1 and BATTERY2 do, and CORD1
	/// and CORD2.
	/// </summary>
	public string     skin2D;
	/// <summary>
	/// No entry in the table sets it, so it is null for every catalogued item.
	/// </summary>
	public string     skin3D;
	/// <summary>
	/// Ids of the items this one is made from, always two in the table, for example VASE_2 from
	/// VASE_1 and TABLETS. It is null for items that are not made from others, so readers must
	/// check for null before using it.
	/// </summary>
	public ItemID[]   required;

	/// <summary>
	/// Returns the shared static array itself, not a copy, so changes made through it affect every
	/// later GetList and GetItem call.
	/// </summary>
	public static Item[] GetList ()
	{
		return list;
	}
	/// <summary>
	/// Walks the table in order. A required id taken from the result can be passed back here to
	/// fetch the entries of the parts of a made item.
	/// </summary>
	public static Item GetItem (ItemID ItemID)
	{
		foreach (Item item in list)
		{
			if (item.id == ItemID)
			{
				return item;
			}
		}
		// Reached for ids absent from the table, ItemID.NONE among them, so callers get null
		// rather than an error and must check for it.
		return null;
	}

	/// <summary>
	/// Entry order affects only how far a lookup has to scan. A made item may appear before one of
	/// its parts, as BOTTLE_GREEN does before VIAL_GREEN and SOAP_WATER before VIAL_FROST, because
	/// required holds ids rather than references to other entries.
	/// </summary>
	private static Item[] list =
	{
		new Item() {id = ItemID.BUCKET , skin2D = "1-bucket"},
		new Item() {id = ItemID.BUCKET_WATER , skin2D = "1-bucket-water"},
		new Item() {id = ItemID.BUCKET_WATER_HOOK , skin2D = "1-bucket-water-hook", required = new ItemID[]{ItemID.HOOK, ItemID.BUCKET_WATER}},
		new Item() {id = ItemID.NEWSPAPER , skin2D = "1-news"},
		new Item() {id = ItemID.WIRE , skin2D = "1-wire"},
		new Item() {id = ItemID.KEY , skin2D = "1-key"},
		new Item() {id = ItemID.HOOK , skin2D = "1-hook"},
		new Item() {id = ItemID.LADDER , skin2D = "1-ladder"},
		new Item() {id = ItemID.MATCHES , skin2D = "2-matches"},
		new Item() {id = ItemID.KEY2 , skin2D = "2-key"},
		new Item() {id = ItemID.HANDLE , skin2D = "2-handle"},
		new Item() {id = ItemID.CANISTER , skin2D = "2-canister"},
		new Item() {id = ItemID.VASE_1 , skin2D = "3-vase-1"},
		new Item() {id = ItemID.TABLETS, skin2D = "3-tablets"},
		new Item() {id = ItemID.VASE_2, skin2D = "3-vase-2", required = new ItemID[]{ItemID.VASE_1, ItemID.TABLETS}},
		new Item() {id = ItemID.LEAF, skin2D = "3-leaf"},
		new Item() {id = ItemID.ROTOR_HANDLE, skin2D = "4-handle"},
		new Item() {id = ItemID.VINIL, skin2D = "4-vinil"},
		new Item() {id = ItemID.SKALPEL, skin2D = "5-skalpel"},
		new Item() {id = ItemID.CRYSTAL, skin2D = "5-crystal"},
		new Item() {id = ItemID.LAMP, skin2D = "5-lamp"},
		new Item() {id = ItemID.SCREWDRIVER, skin2D = "6-screwdriver"},
		new Item() {id = ItemID.EYE, skin2D = "6-eye"},
		new Item() {id = ItemID.WHEEL, skin2D = "7-wheel"},
		new Item() {id = ItemID.BUKET_SAND, skin2D = "7-buket-sand"},
		new Item() {id = ItemID.LEAF_MAPLE, skin2D = "9-leaf-maple"},
		new Item() {id = ItemID.LEAF_BURNED, skin2D = "9-leaf-burned"},
		new Item() {id = ItemID.CUP_RED, skin2D = "9-cup-red"},
		new Item() {id = ItemID.CUP_YELLOW, skin2D = "9-cup-yellow", required = new ItemID[]{ItemID.CUP_RED, ItemID.LEAF_BURNED}},
		new Item() {id = ItemID.CUP_WHITE, skin2D = "9-cup-white"},
		new Item() {id = ItemID.BOTTLE_RED, skin2D = "9-bottle-red"},
		new Item() {id = ItemID.BOTTLE_WATER, skin2D = "10-bottle"},
		new Item() {id = ItemID.BOTTLE_GREEN, skin2D = "10-bottle-green", required = new ItemID[]{ItemID.BOTTLE_WATER, ItemID.VIAL_GREEN}},
		new Item() {id = ItemID.VIAL_GREEN, skin2D = "10-vial"},
		new Item() {id = ItemID.STAKAN, skin2D = "10-stakan"},
		new Item() {id = ItemID.STAKAN_WATER, skin2D = "10-stakan-water"},
		new Item() {id = ItemID.DROPPER, skin2D = "10-dropper"},
		new Item() {id = ItemID.KEY_REF, skin2D = "10-key"},
		new Item() {id = ItemID.PAPER_PIECE, skin2D = "10-paper"},
		new Item() {id = ItemID.TOOL, skin2D = "11-tool"},
		new Item() {id = ItemID.BATTERY1, skin2D = "12-battery"},
		new Item() {id = ItemID.BATTERY2, skin2D = "12-battery"},
		new Item() {id = ItemID.KEY_PIECE1, skin2D = "12-key-piece1"},
		new Item() {id = ItemID.KEY_PIECE2, skin2D = "12-key-piece2"},
		new Item() {id = ItemID.SOAP_STAMP, skin2D = "12-soap-stamp"},
		new Item() {id = ItemID.SOAP_WATER, skin2D = "12-soap-water", required = new ItemID[]{ItemID.SOAP_STAMP, ItemID.VIAL_FROST}},
		new Item() {id = ItemID.VIAL_FROST, skin2D = "12-vial"},
		new Item() {id = ItemID.KEY_FROZEN, skin2D = "12-key-frozen"},
		new Item() {id = ItemID.STICK, skin2D = "13-stick"},
		new Item() {id = ItemID.BRICK, skin2D = "14-stone"},
		new Item() {id = ItemID.BANDAGE, skin2D = "14-bandage"},
		new Item() {id = ItemID.TNT, skin2D = "14-tnt"},
		new Item() {id = ItemID.TNT_BANDED, skin2D = "14-tnt-banded", required = new ItemID[]{ItemID.TNT, ItemID.BANDAGE}},
		new Item() {id = ItemID.CORD1, skin2D = "14-cord"},
		new Item() {id = ItemID.CORD2, skin2D = "14-cord"},
		new Item() {id = ItemID.CORDS, skin2D = "14-cords", required = new ItemID[]{ItemID.CORD1, ItemID.CORD2}},
		new Item() {id = ItemID.VIAL_SPIRT, skin2D = "14-vial-spirt"},
		new Item() {id = ItemID.BAG, skin2D = "16-bag"},
		new Item() {id = ItemID.VIAL_PURE, skin2D = "16-vial-pure"},
		new Item() {id = ItemID.VIAL_MIXED, skin2D = "16-vial-mixed", required = new ItemID[]{ItemID.VIAL_PURE, ItemID.BAG}},
		new Item() {id = ItemID.VIAL_GHOST, skin2D = "16-vial-ghost"},
		new Item() {id = ItemID.LAMP_GHOST, skin2D = "16-lamp-ghost", required = new ItemID[]{ItemID.VIAL_GHOST, ItemID.LAMP}},
		new Item() {id = ItemID.WIRE_RED, skin2D = "18-wire-red"},
		new Item() {id = ItemID.WIRE_BLUE, skin2D = "18-wire-blue"},
		new Item() {id = ItemID.SCHEME_PIECE1, skin2D = "18-scheme-1"},
		new Item() {id = ItemID.SCHEME_PIECE2, skin2D = "18-scheme-2"},
		new Item() {id = ItemID.TABLET_1, skin2D = "17-tablet-1"},
		new Item() {id = ItemID.TABLET_2, skin2D = "17-tablet-2"},
		new Item() {id = ItemID.TABLET_3, skin2D = "17-tablet-3", required = new ItemID[]{ItemID.TABLET_1, ItemID.TABLET_2}},
		new Item() {id = ItemID.KEY3, skin2D = "A-key"},
		new Item() {id = ItemID.HANDLE_DEVICE, skin2D = "19-handle"},
		new Item() {id = ItemID.SWITCHER, skin2D = "19-switcher"},
		new Item() {id = ItemID.CHEM_SUIT, skin2D = "19-suit"},
		new Item() {id = ItemID.SWITCHER_HANDLE, skin2D = "20-handle"},
		new Item() {id = ItemID.CARD, skin2D = "20-card"},
		new Item() {id = ItemID.SKULL, skin2D = "22-skull"},
		new Item() {id = ItemID.HAND, skin2D = "22-hand"},
		new Item() {id = ItemID.LEG, skin2D = "22-leg"},
		new Item() {id = ItemID.SOUL, skin2D = "22-soul"},
		new Item() {id = ItemID.GADJET, skin2D = "23-gadjet"},
		new Item() {id = ItemID.CANDLE, skin2D = "24-candle"},
		new Item() {id = ItemID.ROD, skin2D = "24-rod"},
		new Item() {id = ItemID.PIC_PIECE, skin2D = "24-pic-piece"},
	};
}
