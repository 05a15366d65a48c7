/*
 * Wraps a named value of an owner object. If the owner's type has a public property with that
 * name, reads and writes go through reflection to that property; otherwise they use a value stored
 * here.
 */
using System.Reflection;

namespace Quatemex.Base.Data
{
	public class Property
	{
		private object _value;
		private readonly PropertyInfo _property;

		public Property(object owner, string name) : this(owner, name, null)
		{
		}

		public Property(object owner, string name, object value)
		{
			Owner = owner;
			Name = name;
			_value = value;
			// Looked up once. The value passed to the constructor is used only when this lookup
			// finds no property.
			_property = Owner.GetType().GetProperty(Name);
		}

		public string Name { get; }

		public object Value
		{
			get
			{
				// Each read and write locks on this instance.
				lock (this)
				{
					if (_property != null)
					{
						return _property.GetValue(Owner);
					}
					return _value;
				}
			}
			set
			{
				lock (this)
				{
					if (_property != null)
					{
						_property.SetValue(Owner, value);
					}
					else
					{
						_value = value;
					}
				}
			}
		}

		public bool IsOwnerProperty => _property != null;

		public object Owner { get; }

		public override string ToString()
		{
			return "[" + Name + " : " + Value + "]";
		}
	}
}
