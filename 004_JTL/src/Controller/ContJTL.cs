/*
 * Pairs a controller with a ModelJTL that uses the same key.
 */
using Framework;
using JTL.Model;

namespace JTL.Controller
{
    public class ContJTL : ContBase
    {
        public ContJTL(string key) : base(key, new ModelJTL(key)) { }
    }
}
