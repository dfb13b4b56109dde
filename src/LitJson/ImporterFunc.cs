/*
 * Delegates that convert an input into a value; the generic public form names both types.
 */
using System;

namespace LitJson {
	// Importer delegates
	internal delegate Object ImporterFunc (Object input);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
