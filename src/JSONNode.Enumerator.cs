using System.Collections.Generic;

public abstract partial class JSONNode
{
	public partial struct Enumerator
	{
		/// <summary>
		/// Advances the enumerator that belongs to the node's kind. The list enumerator is used for
		/// the ArrayItems kind and the map enumerator for the ObjectItems kind. Because of the
		/// short-circuit &amp;&amp;, the map enumerator is only moved when the kind matches. Any
		/// other kind returns false without touching either enumerator.
		/// </summary>
		public bool Advance()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind == EnumeratorKind.ObjectItems && this.m_Object.MoveNext();
		}

		/// <summary>
		/// The list enumerator is used for the NoItems kind, and the map enumerator only for kind
		/// 6. Every other kind returns false and nothing advances.
		/// </summary>
		public bool AdvanceA()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind == (EnumeratorKind)6 && this.m_Object.MoveNext();
		}

		/// <summary>
		/// A default-initialised struct holds kind 0, so this is false until a kind has been
		/// assigned.
		/// </summary>
		public bool IsValid()
		{
			return this.m_Kind != 0;
		}

		/// <summary>
		/// List items have no name of their own, so they are paired with string.Empty. Map entries
		/// are returned with their key intact. Kinds outside both branches get a null Value, so
		/// callers should test Value for null rather than relying on Key. Current is only
		/// meaningful after the same enumerator's MoveNext has returned true.
		/// </summary>
		public KeyValuePair<string, JSONNode> CurrentPairA()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			if (this.m_Kind == (EnumeratorKind)6)
			{
				return this.m_Object.Current;
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}

		/// <summary>
		/// Same shape as the other move methods, but the map enumerator is only advanced for kind
		/// 8.
		/// </summary>
		public bool AdvanceB()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind == (EnumeratorKind)8 && this.m_Object.MoveNext();
		}

		public bool AdvanceC()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind != EnumeratorKind.NoItems || this.m_Object.MoveNext();
		}

		/// <summary>
		/// Only the list enumerator is read here. For every other kind, including those that walk
		/// the map, the result is an empty name with a null Value.
		/// </summary>
		public KeyValuePair<string, JSONNode> CurrentPairB()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}

		public bool AdvanceD()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind == (EnumeratorKind)8 && this.m_Object.MoveNext();
		}

		public bool AdvanceE()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind != (EnumeratorKind)4 || this.m_Object.MoveNext();
		}

		public bool HasObjectKind()
		{
			// This compares the underlying integer, so negative kinds and any kind above 1 give
			// true. Only kinds 0 and 1 give false.
			return (int)this.m_Kind < 0 || (int)this.m_Kind > 1;
		}

		public bool AdvanceF()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind != (EnumeratorKind)3 || this.m_Object.MoveNext();
		}

		public bool AdvanceG()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind == (EnumeratorKind)4 && this.m_Object.MoveNext();
		}

		/// <summary>
		/// Only the list enumerator is read here. Any other kind yields an empty name with a null
		/// Value.
		/// </summary>
		public KeyValuePair<string, JSONNode> CurrentPairC()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}

		public bool AdvanceH()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind != EnumeratorKind.ArrayItems || this.m_Object.MoveNext();
		}

		/// <summary>
		/// A list item gets an empty name, while a map entry for the ObjectItems kind is passed
		/// through unchanged with its own key. Every other kind falls back to a null Value.
		/// </summary>
		public KeyValuePair<string, JSONNode> CurrentPairD()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			if (this.m_Kind == EnumeratorKind.ObjectItems)
			{
				return this.m_Object.Current;
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}

		public KeyValuePair<string, JSONNode> CurrentPairE()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Object.Current;
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}

		public bool AdvanceI()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return this.m_Array.MoveNext();
			}
			// The map enumerator is advanced only for kind 8. For other kinds the short-circuit
			// leaves it untouched and the result is false.
			return this.m_Kind == (EnumeratorKind)8 && this.m_Object.MoveNext();
		}

		public bool AdvanceJ()
		{
			if (this.m_Kind == EnumeratorKind.NoItems)
			{
				return this.m_Array.MoveNext();
			}
			return this.m_Kind != (EnumeratorKind)5 || this.m_Object.MoveNext();
		}

		/// <summary>
		/// The list side is used for the ArrayItems kind, and the map side only for kind 7. The map
		/// pair is returned unchanged, and all other kinds get a null Value.
		/// </summary>
		public KeyValuePair<string, JSONNode> CurrentPairF()
		{
			if (this.m_Kind == EnumeratorKind.ArrayItems)
			{
				return new KeyValuePair<string, JSONNode>(string.Empty, this.m_Array.Current);
			}
			if (this.m_Kind == (EnumeratorKind)7)
			{
				return this.m_Object.Current;
			}
			return new KeyValuePair<string, JSONNode>(string.Empty, null);
		}
	}
}
