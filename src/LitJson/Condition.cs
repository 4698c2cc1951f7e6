/*
 * Internal enum of five context states: in an array or object, property or not, or value.
 */
namespace LitJson
{
	enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
