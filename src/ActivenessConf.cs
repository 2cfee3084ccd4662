/*
 * Reads one activeness tier. The record holds an index and level followed by exactly four reward
 * entries. Each entry is stored as an ActivenessIntr of threshold, reward text and icon, kept in
 * file order.
 */
using System.Collections.Generic;

public class ActivenessConf
{
	public int index;
	public int level;
	
	/// <summary>
	/// Created with the object, so each Read appends four more entries rather than replacing the
	/// list.
	/// </summary>
	public List<ActivenessIntr> activenessList = new List<ActivenessIntr>();
	
	

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		
		binayUtil.readUnsignedInt (out index);
		binayUtil.readUnsignedInt (out level);
		
		
		ActivenessIntr intr1 = new ActivenessIntr();
		binayUtil.readUnsignedInt (out intr1.liveness);
		binayUtil.readUTFBytes (out intr1.reward, 32);
		binayUtil.readUnsignedInt (out intr1.icon);
		
		
		activenessList.Add(intr1);
		
		
		ActivenessIntr intr2 = new ActivenessIntr();
		binayUtil.readUnsignedInt (out intr2.liveness);
		binayUtil.readUTFBytes (out intr2.reward, 32);
		binayUtil.readUnsignedInt (out intr2.icon);
		
		
		activenessList.Add(intr2);
		
		ActivenessIntr intr3 = new ActivenessIntr();
		binayUtil.readUnsignedInt (out intr3.liveness);
		binayUtil.readUTFBytes (out intr3.reward, 32);
		binayUtil.readUnsignedInt (out intr3.icon);
		
		
		activenessList.Add(intr3);
		
		
		ActivenessIntr intr4 = new ActivenessIntr();
		binayUtil.readUnsignedInt (out intr4.liveness);
		binayUtil.readUTFBytes (out intr4.reward, 32);
		binayUtil.readUnsignedInt (out intr4.icon);
		
		
		activenessList.Add(intr4);
		
		
		
	}
}

/// <summary>
/// One reward step inside ActivenessConf, filled field by field through out arguments in Read.
/// </summary>
public class ActivenessIntr
{
	public int liveness;
	public string reward;
	public int icon;
}
