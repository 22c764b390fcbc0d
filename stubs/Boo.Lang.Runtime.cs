// Working replacement for the member of Boo's runtime (Boo.Lang.Runtime) that src/ calls; Boo's own
// assembly can't be had here.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// The == of UnityScript on two untyped values: value equality, as object.Equals gives it.
        /// </summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return object.Equals(lhs, rhs);
        }
    }
}
