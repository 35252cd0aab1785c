using System;

namespace Framework.Transaction
{
    /// <summary>
    /// A transaction whose work is the delegate set in Logic.
    /// </summary>
    public class TransactionLogic : TransactionBase
    {
        public TransactionLogic(ModelBase model, string key)
            : base(model, key)
        {
        }

        public Action Logic { get; set; }

        public override void Execute()
        {
            if (Logic != null)
            {
                Logic();
            }
        }
    }
}
