/*
 * Declares shared callback signatures, such as BoolDelegate for dialogue condition checks and
 * IntDelegate, which is stored as a statement's gateCheck.
 */
using UnityEngine;

namespace Delegates{
	public delegate void VoidDelegate();
	public delegate bool BoolDelegate();
	public delegate int IntDelegate();
	public delegate void ColliderDelegate(Collider col);
	public delegate void VoidStringDelegate(string s);
	public delegate void VoidFloatDelegate(float f);
	public delegate void VoidDoubleStringDelegate(string s, string s2);
}
