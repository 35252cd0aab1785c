namespace Framework.Transaction
{
    /// <summary>
    /// A named operation of a model, run by ModelBase.ExecuteTransaction(Key).
    /// </summary>
    public interface TransactionInterface
    {
        string Key { get; }
        void Execute();
    }
}
