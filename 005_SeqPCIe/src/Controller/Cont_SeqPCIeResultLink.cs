/*
 * Pairs its key with a new Model_SeqPCIeResultLink built from that key, and binds no controls.
 */
using System.Windows.Forms;
using ElleVan.View;

using Framework;


namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeResultLink : ContBase
    {
        public Cont_SeqPCIeResultLink(string key)
            : base(key, new SeqPCIe.Model.Model_SeqPCIeResultLink(key))
        {
        }
    }
}
