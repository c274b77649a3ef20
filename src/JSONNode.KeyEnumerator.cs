/*
 * A struct wrapping one JSONNode.Enumerator, which its constructors set either directly or from a
 * list or dictionary enumerator. Its members fall into four groups. AsKeyHandle methods return
 * this, which for a struct is a copy of its current state. ReadKey methods and CurrentPairE return
 * a key of the wrapped enumerator's current pair. Most KeyCheck methods, along with AdvanceA,
 * AdvanceB and AdvanceH, return IsValid and move nothing, while the rest advance through one of
 * the wrapped enumerator's Advance variants.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract partial class JSONNode
{
	public partial struct KeyEnumerator
	{
		/// <summary>
		/// Because KeyEnumerator is a struct, the returned value is a copy, so advancing that copy
		/// leaves this instance where it was.
		/// </summary>
		public KeyEnumerator AsKeyHandle4()
		{
			return this;
		}
		/// <summary>
		/// Wraps a list enumerator in a JSONNode.Enumerator and hands it to the constructor that
		/// stores it.
		/// </summary>
		public KeyEnumerator(List<JSONNode>.Enumerator listEnumerator)
			: this(new JSONNode.Enumerator(listEnumerator))
		{
		}
		public JSONNode.KeyEnumerator AsKeyHandle5()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey1()
		{
			// The key comes from the wrapped enumerator's CurrentPair property, and most ReadKey
			// methods share this body.
			return m_Enumerator.CurrentPair.Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey2()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck5()
		{
			// IsValid compares the kind with 0, so any nonzero kind, e.g. 6, gives true.
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck6()
		{
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck7()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle6()
		{
			return this;
		}
		public bool KeyCheck8()
		{
			// Through AdvanceG, the list moves for the ArrayItems kind and the map only for kind
			// 4, while any other kind gives false.
			return m_Enumerator.AdvanceG();
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey3()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle7()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey4()
		{
			// Through CurrentPairD, only an ObjectItems map entry gives its own key, and every
			// other kind gives an empty key.
			return m_Enumerator.CurrentPairD().Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey5()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle8()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey6()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck9()
		{
			return m_Enumerator.AdvanceC();
		}
		public bool KeyCheck10()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle9()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle10()
		{
			return this;
		}
		/// <summary>
		/// Wraps a dictionary enumerator in a JSONNode.Enumerator and hands it to the constructor
		/// that stores it.
		/// </summary>
		public KeyEnumerator(Dictionary<string, JSONNode>.Enumerator dictionaryEnumerator)
			: this(new JSONNode.Enumerator(dictionaryEnumerator))
		{
		}
		public KeyEnumerator AsKeyHandle11()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey7()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle12()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle13()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey8()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey9()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool AdvanceH()
		{
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck11()
		{
			// Takes the same path as KeyCheck8, through AdvanceG.
			return m_Enumerator.AdvanceG();
		}
		public KeyEnumerator AsKeyHandle14()
		{
			return this;
		}
		public bool KeyCheck12()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle15()
		{
			return this;
		}
		/// <summary>
		/// This is the only constructor that assigns m_Enumerator; the other two reach it through
		/// this(...).
		/// </summary>
		public KeyEnumerator(JSONNode.Enumerator enumerator)
		{
			m_Enumerator = enumerator;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey10()
		{
			// CurrentPairC builds an empty key on both of its paths, so this always returns
			// string.Empty.
			return m_Enumerator.CurrentPairC().Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey11()
		{
			// CurrentPairB also builds an empty key for every kind, so this always returns
			// string.Empty.
			return m_Enumerator.CurrentPairB().Key;
		}
		public KeyEnumerator AsKeyHandle16()
		{
			return this;
		}
		public bool KeyCheck13()
		{
			return m_Enumerator.IsValid();
		}
		public bool AdvanceA()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle17()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle18()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle19()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey12()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey13()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck14()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle20()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle21()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey14()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey15()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck15()
		{
			return m_Enumerator.IsValid();
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey16()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck16()
		{
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck17()
		{
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck18()
		{
			// Through AdvanceB, the list moves for ArrayItems and the map only for kind 8, while
			// any other kind gives false.
			return m_Enumerator.AdvanceB();
		}
		public KeyEnumerator AsKeyHandle22()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey17()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle23()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle24()
		{
			return this;
		}
		public bool KeyCheck19()
		{
			return m_Enumerator.IsValid();
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey18()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle25()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle26()
		{
			return this;
		}
		public bool KeyCheck20()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle27()
		{
			return this;
		}
		public bool KeyCheck21()
		{
			return m_Enumerator.IsValid();
		}
		public bool KeyCheck22()
		{
			return m_Enumerator.IsValid();
		}
		public bool Advance()
		{
			return m_Enumerator.AdvanceE();
		}
		public bool KeyCheck23()
		{
			return m_Enumerator.AdvanceF();
		}
		public bool AdvanceB()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle28()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle29()
		{
			return this;
		}
		public bool KeyCheck24()
		{
			return m_Enumerator.IsValid();
		}
		public KeyEnumerator AsKeyHandle30()
		{
			return this;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string CurrentPairE()
		{
			// Returns only the key of the current pair, as a string.
			return m_Enumerator.CurrentPair.Key;
		}
		public bool KeyCheck25()
		{
			return m_Enumerator.IsValid();
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey19()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string ReadKey20()
		{
			return m_Enumerator.CurrentPair.Key;
		}
		public KeyEnumerator AsKeyHandle31()
		{
			return this;
		}
		public KeyEnumerator AsKeyHandle32()
		{
			return this;
		}
	}
}
