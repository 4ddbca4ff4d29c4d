/*
 * Declares a delegate type for methods that take one string and return nothing.
 */
namespace Vitality
{
	public delegate void Fn(string args);
}
