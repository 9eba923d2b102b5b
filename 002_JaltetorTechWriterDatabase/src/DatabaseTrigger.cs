/*
 * Holds one trigger as plain data: its definition text, its trigger type and which of update,
 * insert and delete fire it.
 */
namespace Jaltetor.TechWriter.Database {
	public class DatabaseTrigger : DatabaseItem {
		private string mDefinition;
		/// <summary>
		/// The three event flags are independent of each other.
		/// </summary>
		private bool mOnUpdate;
		private bool mOnInsert;
		private bool mOnDelete;
		private TriggerType mTriggerType;

		public TriggerType TriggerType {
			get { return mTriggerType; }
			set { mTriggerType = value; }
		}
		public bool OnUpdate {
			get { return mOnUpdate; }
			set { mOnUpdate = value; }
		}
		public bool OnInsert {
			get { return mOnInsert; }
			set { mOnInsert = value; }
		}
		public bool OnDelete {
			get { return mOnDelete; }
			set { mOnDelete = value; }
		}
		public string Definition {
			get { return mDefinition; }
			set { mDefinition = value; }
		}
		public DatabaseTrigger() {
		}
		public DatabaseTrigger(string name) {
			Name = name;
		}
	}
}
