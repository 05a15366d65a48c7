/*
 * Two-way contract that turns a T into a string and back.
 */
namespace Quatemex.Base.Serialization
{
	public interface ISerializer<T>
	{
		T Deserialize(string s);

		string Serialize(T obj);
	}
}
