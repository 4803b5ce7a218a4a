/*
 * Defines a sealed attribute that takes one string argument, which the constructor ignores and
 * does not store.
 */
using System;

namespace SmartAssembly.Attributes
{
	public sealed class TagAttribute : System.Attribute {
		public TagAttribute(string s) {
		}
	}
}
