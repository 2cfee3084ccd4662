/*
 * Reads one item record from binayUtil in a fixed order and expands its drop string into
 * ItemDropConf entries. IsForSell comes from a stored integer. DropConfList is always created and
 * stays empty when the drop string is empty. ItemDropConf keeps each drop's value as raw text for
 * callers to interpret.
 */
using System.Collections.Generic;
using System;

public class ItemConf
{
	public int ID;
	public string Name;
	public int Type;
	public int MaxNum;
	public bool IsForSell;
	public int Price;
	public int Quality;
	public int UseLevel;
	public int Icon;
	public string Desc;
	public int UseType;
	public List<ItemDropConf> DropConfList;
	public int HeroId;
	// Type and UseType values that the quick-use popup (ShortCutItem) tells apart. WEAPON is the Type
	// the equipment rows carry; ONEKEY, their one-key equip use type, is a value of its own past
	// ItemUseType's last (the code fixes none: chosen here).
	public enum ItemKind { WEAPON = 3002, VIGORPOINT = (int)BagCategory.DROP }
	public enum ItemUseType { ONEKEY = 16, CLICK = global::ItemUseType.SINGLE, CHOICE = global::ItemUseType.CHOICE_ITEM_PANEL }
	public ItemConf () {}

    public void Read(byte[] buf, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt( out ID );
		binayUtil.readUTFBytes( out Name, 48 );
		binayUtil.readUnsignedInt( out Type );
		binayUtil.readUnsignedInt( out MaxNum );
		int temp = 0;
		binayUtil.readUnsignedInt( out temp );
		// Only 1 marks the item as for sale; any other value gives false.
		IsForSell= temp == 1;
		binayUtil.readUnsignedInt( out Price );
		binayUtil.readUnsignedInt( out Quality );
		binayUtil.readUnsignedInt( out UseLevel );
		binayUtil.readUnsignedInt( out Icon );
		binayUtil.readUTFBytes( out Desc, 128 );
		binayUtil.readUnsignedInt( out UseType );
		DropConfList = new List<ItemDropConf>();
		string dropConf = string.Empty;
		binayUtil.readUTFBytes( out dropConf, 128 );
		if( dropConf != string.Empty )
		{
			foreach( string str in dropConf.Split(Split.SPLIT_5))
			{
				string[] kv = str.Split(Split.SPLIT_4);
				// An entry with no SPLIT_4 second part yields a single ItemDropConf with an empty
				// value, so "5" gives type 5 with "".
				if( kv.Length <= 1 )
                {
                    ItemDropConf itemDropConf = new ItemDropConf();
					itemDropConf.type = Convert.ToInt32( kv[0] );
					itemDropConf.value = string.Empty;
					DropConfList.Add( itemDropConf );
				}
				else
				{
					// Otherwise each SPLIT_3 piece of the second part becomes its own entry with
					// the first part's type, so type 5 with three pieces gives three type-5
					// entries. Parts after the second are ignored.
					foreach( string str1 in kv[ 1 ].Split( Split.SPLIT_3 ) )
					{
						ItemDropConf itemDropConf = new ItemDropConf();
						itemDropConf.type = Convert.ToInt32( kv[ 0 ] );
						itemDropConf.value = str1;
						DropConfList.Add( itemDropConf );
					}
				}
			}
		}
        // HeroId follows the 128-length drop string, so it must stay the last read.
        binayUtil.readUnsignedInt(out HeroId);
	}
}

public class ItemDropConf
{
	public int type;
	public string value;
	public ItemDropConf (){}
}
