/*
 * Struct holding a member's reflection info, whether that member is a field, and its type.
 */
using System;
using System.Reflection;

namespace LitJson
{
	struct PropertyMetadata {
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
