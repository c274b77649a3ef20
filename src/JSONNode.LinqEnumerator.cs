/*
 * Walks the entries of a JSON node as string-keyed pairs, through two types that hand all position
 * tracking to an inner Enumerator cursor. KeyEnumerator is a struct that gives back only the key
 * of the current pair. LinqEnumerator is a class that yields whole KeyValuePair<string, JSONNode>
 * values and also serves as its own enumerable for LINQ and foreach. In both types, a move call
 * advances the cursor and a key or current read asks that same cursor for its pair, so each read
 * reflects the most recent move. LinqEnumerator keeps the node so it can rebuild the cursor on
 * Reset and create fresh walkers, and Dispose clears both fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public abstract partial class JSONNode
{
    public partial struct KeyEnumerator
    {
        /// <summary>
        /// Returns whatever the cursor's Advance reports, so a false result comes straight from the
        /// cursor and nothing is cached on the struct.
        /// </summary>
        public bool MoveNextA()
        {
            return m_Enumerator.Advance();
        }

        public bool MoveNextB()
        {
            return m_Enumerator.Advance();
        }

        /// <summary>
        /// Returning this from a struct method hands back a copy of the whole struct, including its
        /// m_Enumerator field as it stands at that moment.
        /// </summary>
        public KeyEnumerator GetSelfA()
        {
            return this;
        }

        /// <summary>
        /// Reads the key from the pair that CurrentPairD returns rather than from the CurrentPair
        /// property. Only the Key half is kept and the JSONNode value is dropped.
        /// </summary>
        public string GetKeyA()
        {
            return m_Enumerator.CurrentPairD().Key;
        }

        public string GetKeyB()
        {
            return m_Enumerator.CurrentPairD().Key;
        }

        public bool MoveNextC()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyC()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string GetKeyD()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string CurrentKey
        {
            get
            {
                // This is the property form of the key read. Like the GetKey methods, it re-reads
                // the cursor on every get instead of storing the key.
                return m_Enumerator.CurrentPair.Key;
            }
        }

        public string GetKeyE()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfB()
        {
            return this;
        }

        public string GetKeyF()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public bool MoveNextD()
        {
            return m_Enumerator.Advance();
        }

        public bool MoveNextE()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyG()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string GetKeyH()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfC()
        {
            return this;
        }

        public KeyEnumerator GetSelfD()
        {
            return this;
        }

        public bool MoveNextF()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyI()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfE()
        {
            return this;
        }

        public bool MoveNextG()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyJ()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string GetKeyK()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfF()
        {
            return this;
        }

        public string GetKeyL()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfG()
        {
            return this;
        }

        public string GetKeyM()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string GetKeyN()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public bool MoveNextH()
        {
            // Moves through the cursor's AdvanceJ instead of Advance, so its step is whatever
            // AdvanceJ defines. Every other move method in this struct goes through Advance.
            return m_Enumerator.AdvanceJ();
        }

        public string GetKeyO()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public string GetKeyP()
        {
            // Takes the key from CurrentPairE, one of three alternative pair reads used in this
            // struct alongside CurrentPairD and CurrentPairA.
            return m_Enumerator.CurrentPairE().Key;
        }

        public KeyEnumerator GetSelfH()
        {
            return this;
        }

        public KeyEnumerator GetSelfI()
        {
            return this;
        }

        public bool MoveNextI()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyQ()
        {
            return m_Enumerator.CurrentPair.Key;
        }

        public KeyEnumerator GetSelfJ()
        {
            return this;
        }

        public bool MoveNextJ()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyR()
        {
            return m_Enumerator.CurrentPairA().Key;
        }

        public KeyEnumerator GetSelfK()
        {
            return this;
        }

        public bool MoveNextK()
        {
            return m_Enumerator.Advance();
        }

        public string GetKeyS()
        {
            return m_Enumerator.CurrentPair.Key;
        }
    }

    public partial class LinqEnumerator : IEnumerator<KeyValuePair<string, JSONNode>>, IEnumerator, IDisposable, IEnumerable<KeyValuePair<string, JSONNode>>, IEnumerable
    {
        /// <summary>
        /// This is the node whose entries are walked. It is set only by whatever constructed the
        /// walker and cleared by Dispose.
        /// </summary>
        private JSONNode node;
        /// <summary>
        /// This is the cursor that every move and current read goes through. Reset and Restart
        /// rebuild it from node, and Dispose sets it to its default value.
        /// </summary>
        private Enumerator enumerator;

        /// <summary>
        /// All advancing goes to the cursor field, so this walker holds no position of its own.
        /// Reset and Dispose are the only places here that replace that field.
        /// </summary>
        public bool MoveNext()
        {
            return enumerator.Advance();
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> CreateEnumeratorA()
        {
            // Builds a new walker over the same node rather than returning this. Iterating the
            // result moves that walker's own cursor field and leaves this one's position alone.
            return new LinqEnumerator(node);
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return new LinqEnumerator(node);
        }

        public KeyValuePair<string, JSONNode> Current
        {
            // The typed current value is read straight from the cursor's CurrentPair on each get,
            // with no copy held here.
            get { return enumerator.CurrentPair; }
        }

        /// <summary>
        /// This is the non-generic enumerable entry point. It gives the same kind of separate
        /// walker as the generic GetEnumerator, so untyped foreach also uses its own cursor.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LinqEnumerator(node);
        }

        public KeyValuePair<string, JSONNode> GetCurrentB()
        {
            return enumerator.CurrentPair;
        }

        public bool MoveNextB()
        {
            // Advances through AdvanceD, unlike MoveNext and MoveNextC, which call Advance.
            return enumerator.AdvanceD();
        }

        public KeyValuePair<string, JSONNode> GetCurrentC()
        {
            return enumerator.CurrentPair;
        }

        public void Reset()
        {
            // Reset rebuilds the cursor from the node only when there is a node. Otherwise the old
            // cursor is kept as it stands, so a reset after Dispose does not bring back any
            // entries.
            if (node != null)
            {
                enumerator = node.GetEnumerator();
            }
        }

        /// <summary>
        /// Uses the same guarded rebuild as Reset. When node is null, the cursor is left untouched.
        /// </summary>
        public void Restart()
        {
            if (node != null)
            {
                enumerator = node.GetEnumerator();
            }
        }

        public KeyValuePair<string, JSONNode> GetCurrentD()
        {
            // Reads through CurrentPairD, the same pair read that KeyEnumerator.GetKeyA uses,
            // instead of the CurrentPair property.
            return enumerator.CurrentPairD();
        }

        private IEnumerator CreateUntypedEnumeratorB()
        {
            return new LinqEnumerator(node);
        }

        public KeyValuePair<string, JSONNode> GetCurrentE()
        {
            return enumerator.CurrentPair;
        }

        private object GetBoxedCurrentA()
        {
            // Returning the KeyValuePair struct as object boxes it, so the caller receives a
            // snapshot of the pair that later moves do not change.
            return enumerator.CurrentPair;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> CreateEnumeratorB()
        {
            return new LinqEnumerator(node);
        }

        private object GetBoxedCurrentB()
        {
            return enumerator.CurrentPair;
        }

        private IEnumerator CreateUntypedEnumeratorC()
        {
            return new LinqEnumerator(node);
        }

        public KeyValuePair<string, JSONNode> GetCurrentF()
        {
            return enumerator.CurrentPair;
        }

        object IEnumerator.Current
        {
            get
            {
                // Untyped iteration uses this non-generic Current. It boxes the pair from the same
                // CurrentPair read as the typed Current.
                return enumerator.CurrentPair;
            }
        }

        public bool MoveNextC()
        {
            return enumerator.Advance();
        }

        private object GetBoxedCurrentC()
        {
            return enumerator.CurrentPair;
        }

        public void Dispose()
        {
            // Dispose drops the node reference so this walker no longer holds the node alive. Any
            // walker created afterwards through GetEnumerator or the Create methods is built with
            // a null node.
            node = null;
            // The cursor is replaced with its default value as well. What a later MoveNext or
            // Current gives therefore depends only on how Enumerator handles its default state.
            enumerator = default(Enumerator);
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> CreateEnumeratorC()
        {
            return new LinqEnumerator(node);
        }

        private IEnumerator CreateUntypedEnumeratorD()
        {
            // This private untyped factory builds a walker in the same way as the others. Being
            // private, it can be reached only from code inside LinqEnumerator.
            return new LinqEnumerator(node);
        }
    }
}
