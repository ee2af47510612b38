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
		/// Starts the method; callBack is told how it ended (after the values the method set). Without
		/// a dataset, database or dispatcher the method can't run and callBack is told Error at once.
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
			CAttrCalcQueue queue = CAttrCalcQueue.Of(db);
			Types.tMethodExecCallBack told = callBack;
			if (callBack != null && queue != null)
			{
				// The end is told through the calculation queue, behind the values the method set
				// on its way (they are queued too): whoever is told can read the method's results.
				told = status =>
				{
					if (status == Types.eMethodExecStatus.Running)
					{
						callBack(status);
					}
					else
					{
						queue.Add(new CAttrCalcQueueItemMethodEnd(callBack, status));
					}
				};
			}
			db.Method.StartMethodExecution(this, told);
		}
	}
}
