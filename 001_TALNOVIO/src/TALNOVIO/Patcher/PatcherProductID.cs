using System;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Names a patchable product: the product and one of its sub-products. Two IDs are equal when
	/// both names match without regard to case, the same way the patch list and the product
	/// configuration are searched.
	/// </summary>
	public class PatcherProductID
	{
		private string m_productName;
		private string m_subProductName;

		public string ProductName
		{
			get { return m_productName; }
		}

		public string SubProductName
		{
			get { return m_subProductName; }
		}

		public PatcherProductID(string productName, string subProductName)
		{
			m_productName = productName;
			m_subProductName = subProductName;
		}

		public override bool Equals(object obj)
		{
			PatcherProductID other = obj as PatcherProductID;
			if (other == null)
			{
				return false;
			}
			return string.Equals(m_productName, other.m_productName, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(m_subProductName, other.m_subProductName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(m_productName ?? "")
				^ StringComparer.OrdinalIgnoreCase.GetHashCode(m_subProductName ?? "");
		}

		public override string ToString()
		{
			return m_productName + "." + m_subProductName;
		}
	}
}
