namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A check constraint of a table; its Description comes from the validation text.
    /// </summary>
    public class DatabaseConstraint : DatabaseItem
    {
        private string mCondition;

        public DatabaseConstraint() { }

        public DatabaseConstraint(string name) : base(name) { }

        public string Condition { get { return mCondition; } set { mCondition = value; } }
    }
}
