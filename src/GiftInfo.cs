/*
 * Reads a day and a flag, one unsigned byte each and in that order, from a ByteArray.
 */
using ProtoMsg;
using UnityEngine;


public class Giftinfo  {
public int day;
public int flag;
public Giftinfo(ByteArray data){
	day =(int) data.ReadUnsignedByte();
	flag =(int) data.ReadUnsignedByte();



	
	
}
	
    
}
