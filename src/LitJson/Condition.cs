/*
 * Five states for where a JSON reader or writer currently is: array, object, property or value.
 */
namespace LitJson {
	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
