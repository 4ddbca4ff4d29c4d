/*
 * Plain data holder pairing an item id with its type and number.
 */
using UnityEngine;
using ProtoBuf;

public class VipReward {
	public int item;
	public int type;
	public int number;
}
