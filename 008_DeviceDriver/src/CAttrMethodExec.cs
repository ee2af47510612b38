namespace DeviceDriver
{
	/// <summary>
	/// Execution attribute of a method (slot method_def): executing it starts the method class
	/// that the driver's method dispatcher (CMethod) holds for this attribute id.
	/// </summary>
	public class CAttrMethodExec : CAttr
	{
		public CAttrMethodExec() : base((short)enumTLO.method_def)
		{
		}

		public CAttrMethodExec(CAttrMethodExec src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMethodExec(this);
		}

		/// <summary>
		/// Starts the method; callBack is told how it ended. Without a dataset, database or
		/// dispatcher the method can't run and callBack is told Error at once.
		/// </summary>
		public void Execute(Types.tMethodExecCallBack callBack)
		{
			CDataBase db = DataSet == null ? null : DataSet.Db;
			if (db == null || db.Method == null)
			{
				if (callBack != null)
				{
					callBack(Types.eMethodExecStatus.Error);
				}
				return;
			}
			db.Method.StartMethodExecution(this, callBack);
		}
	}
}
