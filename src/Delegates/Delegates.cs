/*
 * Shared delegate types for callbacks taking a bool, int, long, object, BinaryReader or nothing,
 * plus one returning bool.
 */
using System.IO;
using UnityEngine;

namespace Delegates
{
	public delegate void Bool(bool value);
	public delegate void Int(int value);
	public delegate void Long(long value);
	public delegate bool BoolRet();
	public delegate void Message(BinaryReader br);
	public delegate void Void();
	public delegate void Callback1(object data);
}
