using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;

using Talrenix.Communications;
using Talrenix.Cfm.Protocol;
using Talrenix.Database;

namespace Talrenix.Cfm.Library
{
	/// <summary>
	/// Writes log entries to a SQLite table, either queued and flushed by a background thread in
	/// one transaction or inserted at once when transactions are off.
	/// </summary>
	public class CfmDbLog : Logging // V2.3.4
	{
		private enum ColumnID
		{
			ID = 0,
			DTime = 1,
			Comment = 2,
			ChanSet = 3,
			DevSet = 4,
			HrdSet = 5,
			Mode = 6,
			LrnCrv = 7,
			RunCrv = 8,
			Firmwre = 9,
			ClassID = 10,	// V2.3.3 - Added field for Classification
			Units = 11,
		}


		/// <summary>
		/// Order must match ColumnID and ColumnTypes; the schema upgrade adds missing columns by
		/// index, so new columns may only be appended at the end.
		/// </summary>
		private static readonly string[] ColumnNames = new string[] { "@id",        "@datetime",  "@comment",   "@channel_settings", "@device_settings", "@hardware_settings", "@mode", "@learn_curve", "@run_curve", "@firmware", "@classname", "@sensor_units" };
		private static readonly string[] ColumnTypes = new string[] { "INTEGER PRIMARY KEY",     "TEXT",       "TEXT",       "BLOB",              "BLOB",             "BLOB"              , "BLOB", "BLOB"      , "BLOB"     , "BLOB"    , "INTEGER"   , "TEXT" };

		private const string DateFormat1 = @"yyyy-mm-dd HH:MM:ss";
		private const string DateFormat2 = @"yyyy/mm/dd HH:MM:ss";
		private const string DateFormat_enUS = @"mm/dd/yyyy hh:MM:ss tt";

		public const string TableName = "fv_log";

		private const int TimerTimeout = 5000;

		private static bool _noclass = true; // V2.3.3
		private static bool _nounits = true; // V2.3.4


		public static bool IsNoClass { get { return _noclass; } set { _noclass = value; } }
		public static bool IsNoSensorUnits { get { return _nounits; } set { _nounits = value; } }

		public bool UseTransaction { get { return _usetrans; } set { _usetrans = value; } }

		private SQLiteConnection   _c;
		private DbCommand _cmdinsert = null;

		private readonly Queue<CfmLogEntry> _queue        = new Queue<CfmLogEntry>();
		private readonly Queue<DbCommand>   _commentqueue = new Queue<DbCommand>();
		private int  _count;
		private bool _running;
		private bool _usetrans = true;
		private Dictionary<int, CfmLogEntry> _previousentries = new Dictionary<int, CfmLogEntry>();

		public CfmDbLog(string path)
			: base(path)
		{
			this.StateChanged += OnStateChanged;
		}
		public override void Dispose()
		{
			this.StateChanged -= OnStateChanged;
			this.CleanUp();
			GC.SuppressFinalize(this);
		}
		private void CleanUp()
		{
			lock (_queue)
			{
				_running = false;
				this.DumpToDatabase();
				if (_cmdinsert != null) _cmdinsert.Dispose();
				if (_c != null)
				{ _c.Close(); _c.Dispose(); _c = null; }
			}
		}

		protected override void OnObjectParsed(object sender, object o)
		{
		}
		

		private void OnStateChanged(object sender, LogState state)
		{
			switch (state)
			{
			case LogState.CreateNew:
			case LogState.ContinueExisting:
				// A missing file is created empty before opening; an existing file is reused and
				// its table upgraded below.
				if (!File.Exists(base.Path)) // Create new if need to
				{
					SQLiteConnection.CreateFile(base.Path);
				}

				_c = new SQLiteConnection("Synchronous=OFF;Data Source=" + base.Path);
				_c.Open();

				// create and execute the create table command
				using (DbCommand cmd = _c.CreateCommand())
				{
					cmd.CommandText = DbMethods.GetTableCreator(DatabaseType.SQLite, CfmDbLog.TableName, ColumnNames, ColumnTypes);
					cmd.ExecuteNonQuery();
				}

				// if the file already existed, or if the table already existed, make sure the columns match
				int n;
				// ColumnCount returns int.MaxValue when the query fails, so an unreadable table
				// adds no columns. Each column from the current count up to the full list is
				// added, so a file with 10 columns gets classname and sensor_units.
				for (n = ColumnCount(_c, base.Path); n < ColumnNames.Length; n++)
				{
					using (DbCommand cmd = _c.CreateCommand())
					{
						cmd.CommandText = string.Format("ALTER TABLE {0} ADD {1} {2}", CfmDbLog.TableName, ColumnNames[n].Replace("@", ""), ColumnTypes[n]);
						cmd.ExecuteNonQuery();
					}
				}

				// Ids continue from the row count, so new rows get count+1 onward; this assumes
				// existing ids run 1..count without gaps.
				_count = Count(_c);

				// initialize the command and parameters
				_cmdinsert = _c.CreateCommand();
				DbMethods.SetInsertInto(_cmdinsert, TableName, ColumnNames, null);

				// Comment updates only reach entries appended since this open, never rows from an
				// earlier session.
				_previousentries.Clear();

				// The writer thread is started only in queued mode and only once; _running stops
				// it and is cleared by CleanUp.
				if (_usetrans && !_running)
				{
					_running = true;
					Thread t = new Thread(WriteThread){ Name = "CfmDbLog.WriteThread", IsBackground = true };
					t.Start();
				}
				break;

			case LogState.Stopped:
				CleanUp();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Flushes the queues every TimerTimeout ms (5000) until _running is cleared, so queued
		/// entries may wait up to about five seconds before reaching the file.
		/// </summary>
		private void WriteThread()
		{
			while (_running)
			{
				lock (_queue)
				{
					this.DumpToDatabase();
				}
				Thread.Sleep(TimerTimeout);
			}
		}


		private void DumpToDatabase()
		{
			// Entries are inserted before comment updates in the same transaction, so an update
			// queued for a fresh entry finds its row.
			if (_c != null && _c.State == ConnectionState.Open && (_queue.Count > 0 || _commentqueue.Count > 0))
			{
				using (DbTransaction trans = _c.BeginTransaction())
				{
					while (_queue.Count > 0)
					{
						CfmLogEntry e = _queue.Dequeue();
						SetInsertCommand(e, trans);
					}

					while (_commentqueue.Count > 0)
					{
						DbCommand cmd = _commentqueue.Dequeue();
						try
						{
							cmd.Transaction = trans;
							cmd.ExecuteNonQuery();
						}
						catch { }
						finally
						{
							cmd.Dispose();
						}
					}

					trans.Commit();
				}
			}
		}
		private void SetInsertCommand(CfmLogEntry e, DbTransaction t)
		{
			try
			{
				_cmdinsert.Transaction = t;
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.ID      ] ].Value = e.Id;
				// Dates are stored as en-US text; Parse reads them back with culture-aware and
				// en-US fallbacks.
				string dt = e.DateTime.ToString(CultureInfo.CreateSpecificCulture("en-US"));
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.DTime   ] ].Value = dt;
				// Comment is stored as an empty string rather than NULL because Parse reads it
				// with GetString.
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.Comment ] ].Value = string.IsNullOrEmpty(e.Comment) ? "" : e.Comment; // DON'T SET AS NULL
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.ChanSet ] ].Value = e.ChannelSettings.Response.ToBytes();
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.DevSet  ] ].Value = e.DeviceSettings.Response.ToBytes();
				if (e.HardwareSettings != null) _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.HrdSet  ] ].Value = e.HardwareSettings.Response.ToBytes();
				else _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.HrdSet  ] ].Value = DBNull.Value;
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.Mode    ] ].Value = e.Mode.ToBytes();
				if (e.LearnCurve != null) _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.LrnCrv ] ].Value = e.LearnCurve.ToBytes();
				else _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.LrnCrv ] ].Value = DBNull.Value;
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.RunCrv  ] ].Value = e.RunCurve.ToBytes();
				if (e.Firmware != null) _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.Firmwre ] ].Value = e.Firmware.ToBytes();
				else _cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.Firmwre ] ].Value = DBNull.Value;
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.ClassID ] ].Value = e.ClassID; // V2.3.3
				_cmdinsert.Parameters[CfmDbLog.ColumnNames[(int)CfmDbLog.ColumnID.Units   ] ].Value = e.SensorUnits; // V2.3.4
				_cmdinsert.ExecuteNonQuery();
			}
			catch
			{
			}
		}

		public void Append(CfmLogEntry entry)
		{
			// Interlocked keeps ids unique when Append is called from several threads.
			int id = Interlocked.Increment(ref _count);
			entry.Id = id;
			entry.DateTime = DateTime.Now;

			if (_usetrans)
			{
				lock (_queue)
				{
					_queue.Enqueue(entry);
				}
			}
			else
			{
				lock (_queue)
				{
					SetInsertCommand(entry, null);
				}
			}

			// Remembers the latest entry per channel so a later comment and class can be attached
			// to it.
			lock (_previousentries)
			{
				if (entry.ChannelSettings != null) _previousentries[entry.ChannelSettings.Channel] = entry;
			}
		}

		/// <summary>
		/// Sets comment and class on the last entry appended for the channel; does nothing if that
		/// channel has no entry since the log was opened.
		/// </summary>
		public void Append(string comment, int classID, byte channel)
		{
			if (_previousentries.ContainsKey(channel))
			{
				CfmLogEntry e = _previousentries[channel];
				if (e != null)
				{
					e.Comment = comment;
					e.ClassID = classID; // V2.3.3
					DbCommand cmd = _c.CreateCommand();
					DbMethods.SetUpdate(cmd,  TableName, "comment", comment, "ClassName", classID.ToString(), "id", e.Id.ToString());
					if (_usetrans)
					{
						lock (_queue)
						{
							_commentqueue.Enqueue(cmd);
						}
					}
					else
					{
						cmd.ExecuteNonQuery();
						cmd.Dispose();
					}
				}
			}
		}

		// HACK AROUND: In case we close the log after another form has an entry
		// - See CfmLogForm addToolStripButton_Click for usage
		internal static void UpdateComments(string path, params ILogComment[] entries)
		{
			using(DbConnection c = new SQLiteConnection("Synchronous=OFF;Data Source=" + path))
			{
				c.Open();
				using (DbTransaction trans = c.BeginTransaction())
				{
					foreach (ILogComment entry in entries)
					{
						using (DbCommand cmd = c.CreateCommand())
						{
							cmd.Transaction = trans;
							if (IsNoClass) // V2.3.3
								DbMethods.SetUpdate(cmd,  TableName, "comment", entry.Comment, "id", entry.Id.ToString());
							else
								DbMethods.SetUpdate(cmd,  TableName, "comment", entry.Comment, "ClassName", entry.ClassID.ToString(), "id", entry.Id.ToString());
							cmd.ExecuteNonQuery();
						}
					}
					trans.Commit();
				}
				c.Close();
			}
		}


		public static int Count(string path)
		{
			using (SQLiteConnection c = new SQLiteConnection("Synchronous=OFF;Data Source=" + path))	{ c.Open(); return Count(c); }
		}
		/// <summary>
		/// Returns 0 when the table is missing or the query fails.
		/// </summary>
		public static int Count(SQLiteConnection c)
		{
			try
			{
				using (DbCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = string.Format("SELECT COUNT(id) FROM {0}", TableName);
					return Convert.ToInt32(cmd.ExecuteScalar());
				}
			}
			catch
			{ return 0; }
		}




		/// <summary>
		/// Reads every row; pass a BackgroundWorker as sender for progress and cancellation. Any
		/// error returns the rows read so far. Also resets the static column flags from this file's
		/// layout.
		/// </summary>
		public static List<CfmLogEntry> Read(string path, object sender = null)
		{
			// New handle asynchronous operation
			BackgroundWorker worker = sender as BackgroundWorker;

			List<CfmLogEntry> list = new List<CfmLogEntry>();

			try
			{
				using (DbConnection c = DbMethods.GetConnection(DatabaseType.SQLite, path))
				{
					c.Open();

					// V2.3.2
					long count = Count(c as SQLiteConnection);

					using (DbCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = @"SELECT * FROM " + CfmDbLog.TableName;
						using (DbDataReader r = cmd.ExecuteReader())
						{
							// Check for class column
							_noclass = r.FieldCount <= (int)CfmDbLog.ColumnID.ClassID; // ID = 0 ... so index 10 with 11 columns
							_nounits = r.FieldCount <= (int)CfmDbLog.ColumnID.Units;   // V2.3.4 - New column order with sensor units

							// New function to report progress
							float fnum = 0;
							int last = 0;

							while (r.Read())
							{
								// New handle for canceling file read
								if (worker!= null && worker.CancellationPending) { break; }

								try
								{
									CfmLogEntry cle =  Parse(r);
									list.Add(cle);
									// New handle for updating status
									if (worker != null) {
										if (count > 0) {
											// New add new record to our 'report progress' number
											fnum += 1;
											// With 250 rows, row 25 gives p = 10; reporting only
											// on changes that land on multiples of ten limits it
											// to about ten reports.
											int p = (int)((fnum * 100) / count);
											// Only write when percentage chnages from our last OR is a mod of ten.
											if ((last != p) && ((p % 10) == 0)) {
												worker.ReportProgress(p);
											}
											last = p; //record it
										}
									}
								}
								catch (Exception)
								{
									throw;
								}
							} // while (r.Read())
						}
					}
					c.Close();
				}
			}
			catch { }
			FillAdcValue(list);
			return list;
		}

		// V2.3.3	
		public static List<CfmLogEntry> ReadQuery(	string path,
													string query,
													out int maxRecs,
													object sender = null,
													int numRecs = -1)
		{
			maxRecs = -1;
			/* New handle asynchronous operation */
			BackgroundWorker worker = sender as BackgroundWorker;
			List<CfmLogEntry> list = new List<CfmLogEntry>();
			try
			{
				using (DbConnection c = DbMethods.GetConnection(DatabaseType.SQLite, path))
				{
					c.Open();
					using (DbCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = query;
						using (DbDataReader r = cmd.ExecuteReader())
						{
							// V2.3.3 - Check for class column (with upgrade compatability)
							_noclass = r.FieldCount <= (int)CfmDbLog.ColumnID.ClassID; // ID = 0 ... so index 10 with 11 columns
							_nounits = r.FieldCount <= (int)CfmDbLog.ColumnID.Units;   // V2.3.4
							/* New function to report progress */
							float fnum = 0;
							int last = 0;
							while (r.Read())
							{
								/* New handle for canceling file read */
								if ((worker != null) && (worker.CancellationPending)) {break;}
								try
								{
									CfmLogEntry cle =  Parse(r);
	
									list.Add(cle);
	
									/* New handle for updating status */
									if (worker != null)
									{
										if (numRecs > 0)
										{
											/* New add new record to our 'report progress' number */
											fnum += 1;
											int p = (int)((fnum * 100) / numRecs);
											/* Only write when percentage chnages from our last OR is a mod of ten. */
											if ((last != p) && ((p % 10) == 0))
											{
												worker.ReportProgress(p);
											}
											last = p; //record it
										}
									}
								}
								catch (Exception)
								{
									throw;
								}
							} // while (r.Read())
						}
					}
					c.Close();
				}
			}
			catch { }
			FillAdcValue(list); // V2.1.3
			return list;
		}

		private static byte[] ParseBytes(DbDataReader r, int ordinal)
		{
			try
			{
				// A first GetBytes with a null buffer returns the field length; a non-blob field
				// type throws InvalidCastException and yields null.
				byte[] b = new byte[r.GetBytes(ordinal, 0, null, 0, 0)]; // HACK AROUND: If type is not byte[], then this work around doesn't work...
				r.GetBytes(ordinal, 0, b, 0, b.Length);
				return b;
			}
			catch (InvalidCastException) { }
			return null;
		}

		private static string ParseString(DbDataReader r, int ordinal) // V2.3.3 Added HACK AROUND to handle strings from some files as if they are byte arrays
		{
			try // V2.3.3: Added HACK AROUND
			{
				// Some files store these settings as text and others as blobs; reading raw bytes
				// then converting handles the blob case.
				byte[] b = new byte[r.GetBytes(ordinal, 0, null, 0, 0)]; // HACK AROUND: If type is not byte[], then this work around doesn't work...
				r.GetBytes(ordinal, 0, b, 0, b.Length);
				return CommOps.GetString(b);
			}
			catch (InvalidCastException) { }
			return null;
		}

		private static CfmLogEntry Parse(DbDataReader dr)
        {
			CfmLogEntry cle = new CfmLogEntry();
			cle.Id = dr.GetInt32(0);
			DateTime temp;
			string s = dr.GetString(1);
			cle.DateTimeRaw = s;
			// Tries general en parsing first, then the en-US pattern, then slash-separated and
			// local-culture forms; if all fail DateTime keeps its default and DateTimeRaw holds
			// the text.
			if (DateTime.TryParse(s, new CultureInfo("en"), DateTimeStyles.None, out temp))
				cle.DateTime = temp;
			else if (DateTime.TryParseExact(s, DateFormat_enUS, CultureInfo.InvariantCulture, DateTimeStyles.None, out temp))
				cle.DateTime = temp;
			else
			{
				s = s.Replace('-', '/'); // HACK AROUND HERE?
				if (DateTime.TryParseExact(s, DateFormat2, CultureInfo.InvariantCulture, DateTimeStyles.None, out temp))
					cle.DateTime = temp;
				else
				if (DateTime.TryParse(s, out temp))
					cle.DateTime = temp;
			}
			cle.Comment = dr.GetString(2);

			// V2.3.3
			if (!dr.IsDBNull((int)CfmDbLog.ColumnID.ChanSet)) cle.ChannelSettings = new ChannelSettingsResponse(ParseString(dr, (int)CfmDbLog.ColumnID.ChanSet)).Settings;
			if (!dr.IsDBNull((int)CfmDbLog.ColumnID.DevSet )) cle.DeviceSettings  = new DeviceSettingsResponse (ParseString(dr, (int)CfmDbLog.ColumnID.DevSet )).Settings;
			if (!dr.IsDBNull((int)CfmDbLog.ColumnID.HrdSet )) cle.HardwareSettings  = new HardwareConfigResponse(ParseString(dr, (int)CfmDbLog.ColumnID.HrdSet)).Settings;
			if (!dr.IsDBNull((int)CfmDbLog.ColumnID.Mode   )) cle.Mode               = new ModeResponse          (ParseString(dr, (int)CfmDbLog.ColumnID.Mode   ));

			{ byte[] d; if ((d = ParseBytes(dr, (int)CfmDbLog.ColumnID.LrnCrv)) != null) cle.LearnCurve = ResponseParser.Curve(d); }
			{ byte[] d; if ((d = ParseBytes(dr, (int)CfmDbLog.ColumnID.RunCrv)) != null) cle.RunCurve   = ResponseParser.Curve(d); }

			if (!dr.IsDBNull((int)CfmDbLog.ColumnID.Firmwre)) cle.Firmware = new IdResponse(ParseString(dr, (int)CfmDbLog.ColumnID.Firmwre));

			// V2.3.3 - Added class field
			if (!IsNoClass)
			{
				if (!dr.IsDBNull((int)CfmDbLog.ColumnID.ClassID))
					cle.ClassID = dr.GetInt32((int)CfmDbLog.ColumnID.ClassID);
			}

			// V2.3.4 - Added sensor units field
			if (!IsNoSensorUnits)
			{
				if (!dr.IsDBNull((int)CfmDbLog.ColumnID.Units))
					cle.SensorUnits = dr.GetString((int)CfmDbLog.ColumnID.Units); 
			}

			return cle;
		}

		public static bool Write(string path, List<CfmLogEntry> entries)
		{
			try
			{
				// Opening a new log renumbers ids and restamps times to now, so copied entries
				// lose their original id and date.
				using (CfmDbLog w = new CfmDbLog(path))
				{
					w.Start();
					foreach(CfmLogEntry cle in entries) w.Append(cle);
					w.Stop();
				}
				return true;
			}
			catch { return false; }
		}

		// V2.3.3: Added to check file for V1 vs V2
		public static bool IsNewTechnologyLogFile(string path)
		{
			try
			{
				using (DbConnection c = DbMethods.GetConnection(DatabaseType.SQLite, path))
				{
					c.Open();
					using (DbCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = string.Format("SELECT * FROM {0} WHERE id = 1", CfmDbLog.TableName);
						using (DbDataReader r = cmd.ExecuteReader())
						{
							// Reset for use elsewhere
							_noclass = r.FieldCount <= (int)CfmDbLog.ColumnID.ClassID; // ID = 0 ... so index 10 with 11 columns
							_nounits = r.FieldCount <= (int)CfmDbLog.ColumnID.Units;
							while (r.Read())
								return Parse(r).ChannelSettings.GetType() == typeof(ChannelSettingsNT);
						}
					}
				}
			}
			catch {  }
			return false;
		}

		/// <summary>
		/// Reads the column count from the result schema even when row 1 is absent. int.MaxValue on
		/// error makes the upgrade loop add nothing.
		/// </summary>
		public static int ColumnCount(DbConnection c, string path) // Connection and path
		{
			try
			{
				using (DbCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE id = 1", CfmDbLog.TableName);
					using(DbDataReader r = cmd.ExecuteReader())
						return r.FieldCount;
				}
			}
			catch { } return int.MaxValue;
		}

		// HACK AROUND CODE: V2.3.4 - Added to manually copy the data from the top level file field into the sub-curve since that was a V3 change that didn't bring old curves up to date (we hope)
		public static void FillAdcValue(IEnumerable<CfmLogEntry> entries)
		{
			foreach(CfmLogEntry entry in entries)
			{
				if (entry.ChannelSettings != null) // V2.3.4 - If parsed proper, the channel settings should exisit - else we can't do anything with it
				{
					int f = (int)entry.ChannelSettings.AdcFullScaleValueRaw;
					if (entry.RunCurve   != null) entry.RunCurve.FullScaleAdc   = f; // V2.3.4 - If parse failed, don't set on null
					if (entry.LearnCurve != null) entry.LearnCurve.FullScaleAdc = f; // V2.3.4 - If parse failed, don't set on null
				}
			}
		}
	}
}
