/*
 * Delegates that write an object to a JsonWriter; the generic public form takes a typed object.
 */
using System;

namespace LitJson {
	// Exporter delegate
	internal delegate void ExporterFunc (Object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
