/*
 * Serializable string-keyed dictionary. Setting a key overwrites any old value, and reading a
 * missing key returns null.
 */
using System;
using System.Collections;

namespace TALNOVIO.Downloaders
{
	[Serializable]
	internal class StateBag : DictionaryBase
	{
		public StateBag()
		{
		}

		public object this[string key]
		{
			get
			{
				return (object)this.Dictionary[key];
			}
			set
			{
				this.Dictionary[key] = value;
			}
		}
	}
}
