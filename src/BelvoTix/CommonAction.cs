/*
 * Declares ConfirmHandleDelegate, a delegate type taking no arguments and returning nothing.
 */
namespace BelvoTix
{
	public delegate void ConfirmHandleDelegate();
}
