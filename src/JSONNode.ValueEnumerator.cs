public abstract partial class JSONNode
{
	public partial struct ValueEnumerator
	{
		/// <summary>
		/// Reads the Value half of the pair that m_Enumerator.CurrentPairE() returns, calling that
		/// method on each get; the node is returned as is, with no JSONNull put in for a null,
		/// unlike JSONObject.Add.
		/// </summary>
		public JSONNode LinkedRecord1
		{
			get
			{
				return m_Enumerator.CurrentPairE().Value;
			}
		}

		/// <summary>
		/// Most LinkedRecord getters, like this one, read the CurrentPair property and return only
		/// its node, leaving the key to KeyEnumerator.
		/// </summary>
		public JSONNode LinkedRecord2
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		/// <summary>
		/// Returns m_Enumerator.IsValid() as is; of the nineteen Check methods, all but Check4,
		/// Check8, Check17, Check18 and Check19 do the same, and those five return the result of an
		/// Advance method instead.
		/// </summary>
		public bool Check1()
		{
			return m_Enumerator.IsValid();
		}

		public bool Check2()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord3
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		/// <summary>
		/// Because ValueEnumerator is a struct, returning this gives the caller a copy of it; all
		/// nineteen AsHandle methods are identical, so any of them can be used to take such a copy.
		/// </summary>
		public ValueEnumerator AsHandle1()
		{
			return this;
		}

		public JSONNode LinkedRecord4
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check3()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord5
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord6
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public ValueEnumerator AsHandle2()
		{
			return this;
		}

		public ValueEnumerator AsHandle3()
		{
			return this;
		}

		public JSONNode LinkedRecord7
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public ValueEnumerator AsHandle4()
		{
			return this;
		}

		public ValueEnumerator AsHandle5()
		{
			return this;
		}

		public JSONNode LinkedRecord8
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check4()
		{
			// Passes on the bool from m_Enumerator.AdvanceB() untouched; each of the five
			// Advance-based Check methods calls a different Advance method (B, J, I, A, E).
			return m_Enumerator.AdvanceB();
		}

		public JSONNode LinkedRecord9
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord10
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord11
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public ValueEnumerator AsHandle6()
		{
			return this;
		}

		public JSONNode LinkedRecord12
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check5()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord13
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord14
		{
			get
			{
				// Uses CurrentPairA(); together with LinkedRecord1, LinkedRecord20 and
				// LinkedRecord23, it is one of four getters that call a method for the pair
				// instead of reading the CurrentPair property.
				return m_Enumerator.CurrentPairA().Value;
			}
		}

		public ValueEnumerator AsHandle7()
		{
			return this;
		}

		public bool Check6()
		{
			return m_Enumerator.IsValid();
		}

		public bool Check7()
		{
			return m_Enumerator.IsValid();
		}

		public ValueEnumerator AsHandle8()
		{
			return this;
		}

		public JSONNode LinkedRecord15
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check8()
		{
			return m_Enumerator.AdvanceJ();
		}

		public bool Check9()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord16
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord17
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord18
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public JSONNode LinkedRecord19
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check10()
		{
			return m_Enumerator.IsValid();
		}

		public ValueEnumerator AsHandle9()
		{
			return this;
		}

		public bool Check11()
		{
			return m_Enumerator.IsValid();
		}

		public ValueEnumerator AsHandle10()
		{
			return this;
		}

		public JSONNode LinkedRecord20
		{
			get
			{
				// Like LinkedRecord1, takes the pair from CurrentPairE() rather than from the
				// CurrentPair property.
				return m_Enumerator.CurrentPairE().Value;
			}
		}

		public ValueEnumerator AsHandle11()
		{
			return this;
		}

		public bool Check12()
		{
			return m_Enumerator.IsValid();
		}

		public bool Check13()
		{
			return m_Enumerator.IsValid();
		}

		public bool Check14()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord21
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public ValueEnumerator AsHandle12()
		{
			return this;
		}

		public ValueEnumerator AsHandle13()
		{
			return this;
		}

		public bool Check15()
		{
			return m_Enumerator.IsValid();
		}

		public JSONNode LinkedRecord22
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public ValueEnumerator AsHandle14()
		{
			return this;
		}

		public bool Check16()
		{
			return m_Enumerator.IsValid();
		}

		public ValueEnumerator AsHandle15()
		{
			return this;
		}

		public ValueEnumerator AsHandle16()
		{
			return this;
		}

		public ValueEnumerator AsHandle17()
		{
			return this;
		}

		public bool Check17()
		{
			return m_Enumerator.AdvanceI();
		}

		public ValueEnumerator AsHandle18()
		{
			return this;
		}

		public bool Check18()
		{
			return m_Enumerator.AdvanceA();
		}

		public JSONNode LinkedRecord23
		{
			get
			{
				// The only getter that takes its pair from CurrentPairD().
				return m_Enumerator.CurrentPairD().Value;
			}
		}

		public JSONNode LinkedRecord24
		{
			get
			{
				return m_Enumerator.CurrentPair.Value;
			}
		}

		public bool Check19()
		{
			return m_Enumerator.AdvanceE();
		}

		public ValueEnumerator AsHandle19()
		{
			return this;
		}
	}

	public partial struct KeyEnumerator
	{
		/// <summary>
		/// Every KeyCheck method and Key getter reads this field and nothing else.
		/// </summary>
		private Enumerator m_Enumerator;

		/// <summary>
		/// AsKeyHandle1 to AsKeyHandle3 return a copy of this handle, with the same m_Enumerator.
		/// </summary>
		public KeyEnumerator AsKeyHandle1()
		{
			return this;
		}

		public bool KeyCheck1()
		{
			// All four KeyCheck methods return m_Enumerator.IsValid() as is; unlike
			// ValueEnumerator, KeyEnumerator has no method that calls an Advance method.
			return m_Enumerator.IsValid();
		}

		public string Key1
		{
			get
			{
				// Each Key property reads .Key from whatever the m_Enumerator member returns. The string
				// comes through unchanged, with no default put in for a null or empty key.
				return m_Enumerator.CurrentPair.Key;
			}
		}

		public string Key2
		{
			get
			{
				return m_Enumerator.CurrentPair.Key;
			}
		}

		public bool KeyCheck2()
		{
			return m_Enumerator.IsValid();
		}

		public KeyEnumerator AsKeyHandle2()
		{
			return this;
		}

		public KeyEnumerator AsKeyHandle3()
		{
			return this;
		}

		public bool KeyCheck3()
		{
			return m_Enumerator.IsValid();
		}

		public bool KeyCheck4()
		{
			return m_Enumerator.IsValid();
		}

		public string Key3
		{
			get
			{
				return m_Enumerator.CurrentPair.Key;
			}
		}
	}
}
