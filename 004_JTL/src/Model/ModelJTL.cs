/*
 * Model that passes true, SyncType.Off and its key to ModelBase.
 */
using Framework;

namespace JTL.Model
{
    internal class ModelJTL : ModelBase
    {
        public ModelJTL(string key)
            : base(true, SyncType.Off, key) { }
    }
}
