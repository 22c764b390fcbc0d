// Working replacement for the members of UnityScript's runtime library (UnityScript.Lang) that src/
// calls; UnityScript's own assembly can't be had here.
using System.Collections;

namespace UnityScript.Lang
{
    /// <summary>
    /// UnityScript's untyped growable list: ArrayList's Add and indexer, with `length` for Count.
    /// </summary>
    public class Array : ArrayList
    {
        public int length
        {
            get { return Count; }
        }
    }
}
