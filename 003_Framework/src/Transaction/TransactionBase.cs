namespace Framework.Transaction
{
    /// <summary>
    /// Base of a model's transaction: the model it works on and its key.
    /// </summary>
    public abstract class TransactionBase : TransactionInterface
    {
        public TransactionBase(ModelBase model, string key)
        {
            Model = model;
            Key = key;
        }

        public ModelBase Model { get; private set; }
        public string Key { get; private set; }

        public abstract void Execute();
    }
}
