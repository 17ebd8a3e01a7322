/*
 * Walks a cFixIndexArr in index order and yields only slots that hold values, skipping free ones;
 * MoveNext scans the control list and Current reads the value list at the same index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRINOFEN.Sys.Core
{
    public class cEnumerator<T> : IEnumerator<T>
    {
        int m_curIndex;
        cFixIndexArr<T> m_fixArr;

        public cEnumerator(cFixIndexArr<T> fixArr)
        {
            m_fixArr = fixArr;
            m_curIndex = -1;
        }

        public T Current
        {
            get
            {
                // Before the first MoveNext and after the end the index is -1, so this returns the
                // default instead of reading the array.
                if (m_curIndex < 0)
                    return default(T);

                return m_fixArr[m_curIndex];
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return m_fixArr[m_curIndex];
            }
        }

        public void Reset()
        {
            m_curIndex = -1;
        }

        public bool MoveNext()
        {
            while (true)
            {
                m_curIndex++;

                if (m_curIndex >= m_fixArr.xRawControlArr.Count)
                {
                    // Resetting to -1 at the end means another MoveNext starts a fresh pass from
                    // index 0.
                    m_curIndex = -1;
                    return false;
                }

                var item = m_fixArr.xRawControlArr[m_curIndex];

                //If there is a value at this location then rock and roll
                if (item.HasValue)
                {
                    return true;
                }
            }
        }

        public void Dispose() { }
    }
}
