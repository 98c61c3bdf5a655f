/*
 * Keeps user accounts in a database table and mirrors them in an in-memory list, which is exposed
 * read-only through Users. The Queue methods run their SQL commands inside the inherited
 * transaction and then adjust the list. When the list is empty after loading, the constructor
 * seeds an admin and a blank user and commits. A separate calibration account is built from
 * settings and never stored in the table, and GetUser checks it before querying.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Talrenix.Database;


namespace Talrenix.Cfm.Library
{
	public class CfmUserDatabase : UserDatabase, IDisposable
	{
		#region Masters

		/// <summary>
		/// Parallel to ParameterTypes by index, and also the column order GenerateInsertCommand
		/// fills; Username is the primary key, so a second insert with the same name fails.
		/// </summary>
		internal static readonly string[] ParameterNames = new string[] { "@Username", "@Password", "@Security" };
		internal static readonly string[] ParameterTypes = new string[] { "TEXT PRIMARY KEY", "TEXT NOT NULL", "TEXT NOT NULL" };

		internal const string TableName = "UserDatabase";

		#endregion

		#region Properties

		private ReadOnlyCollection<CfmUser> _usersread;
		public ReadOnlyCollection<CfmUser> Users
		{
			get { return _usersread; }
		}

		public CfmUser CalibUser
		{
			get;
			private set;
		}

		#endregion

		#region Declarations

		/// <summary>
		/// Field initializers run before the base constructor, so this list already exists if the
		/// base calls AddUser while loading rows.
		/// </summary>
		private List<CfmUser> _users = new List<CfmUser>();

		#endregion

		#region Constructors

		public CfmUserDatabase(string path)
			: base(path, TableName)
		{

			// A live read-only view, so later changes to _users show through Users.
			_usersread = new ReadOnlyCollection<CfmUser>(_users);

			if (_users.Count == 0)
			{
				QueueAdd(CfmUser.GenerateAdmin());
				QueueAdd(new CfmUser());
				base.Commit();
			}

			// The string array is passed as object[] through array covariance, giving the row
			// shape of username followed by password.
			string[] temp = new string[] { "calibrate", CfmSettings.Instance.CalibrationPassword };
			object[] temp2 = temp;

			this.CalibUser = CfmUser.GenerateUser(temp2);
		}

		#endregion

		#region Implementations

		protected override void CreateTable(out string[] paramnames, out string[] paramtypes)
		{
			paramnames = ParameterNames;
			paramtypes = ParameterTypes;
		}

		protected override void AddUser(object[] values)
		{
			_users.Add(CfmUser.GenerateUser(values));
		}

		/// <summary>
		/// Updates the specified user's entries in the database. A renamed user's row is found
		/// by username, the name it is stored under, and gets the new name last.
		/// </summary>
		public void QueueUpdate(CfmUser user, string username = null)
		{
			// A caller renaming a user passes the old name here; the username update runs last so
			// the password and security updates still find the row under it.
			string target = username ?? user.Username;

			IDbCommand[] commands = new IDbCommand[]
			{
				connection.CreateCommand(),
				connection.CreateCommand(),
				connection.CreateCommand()
			};

			DbMethods.SetUpdate(commands[0], TableName, "Password", user.Password, "Username", target);
			DbMethods.SetUpdate(commands[1], TableName, "Security", user.GenerateString(), "Username", target);
			DbMethods.SetUpdate(commands[2], TableName, "Username", user.Username, "Username", target);

			foreach (IDbCommand c in commands)
			{
				c.Transaction = transaction;
				c.ExecuteNonQuery();
			}

			// Only the password is copied, and only onto list entries whose name equals
			// user.Username.
			foreach (CfmUser u in _users)
			{
				if (string.Equals(u.Username, user.Username))
				{
					u.Password = user.Password;
				}
			}
		}

		/// <summary>
		/// Queue to add a user to the database.
		/// </summary>
		public void QueueAdd(CfmUser user)
		{
			// Any failure of the insert, not only a duplicate key, surfaces as the
			// ArgumentException below, and the user is then not added to the list.
			try
			{
				using (IDbCommand command = GenerateInsertCommand(user, connection))
				{
					command.Transaction = transaction;
					command.ExecuteNonQuery();
				}
				
				_users.Add(user);
			}
			catch
			{
				throw new ArgumentException("The username is not unique.");
			}
		}

		/// <summary>
		/// Queue to remove a user from the database.
		/// </summary>
		public void QueueRemove(CfmUser user)
		{
			// Both checks ignore case, so "Admin" is refused too.
			if (string.Equals(user.Username, "admin", StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("You are not allowed to remove the administrator from the database.");
			}
			if (string.Equals(user.Username, "default", StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("You are not allowed to remove the default user from the database.");
			}

			using (IDbCommand command = connection.CreateCommand())
			{
				DbMethods.SetDelete(command, TableName, "Username", user.Username);
				command.Transaction = transaction;
				command.ExecuteNonQuery();
			}

			_users.Remove(user);
		}

		/// <summary>
		/// Gets the user based on the username and password.
		/// </summary>
		public CfmUser GetUser(string username, string password = null)
		{
			CfmUser u = null;

			bool isCalibUser = false;

			// The username matches ignoring case and the password with case; the calibration user
			// is returned before any database lookup.
			if (!String.IsNullOrEmpty(username) && String.Compare(username, "calibrate", true) == 0 &&
				!string.IsNullOrEmpty(password) && String.Compare(password, CalibUser.Password, false) == 0)
			{

				isCalibUser = true;
			}

			if (isCalibUser)
			{
				u = CalibUser;
			}
			else
			{
				using (IDbCommand command = connection.CreateCommand())
				{
					DbMethods.SetGet(command, TableName, "Username", username);
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							object[] values = new object[3];
							// A null password skips the password check, so GetUser("bob") returns
							// bob's row whatever its password; with no matching row the result
							// stays null.
							if (reader.GetValues(values) == 3 && (password == null || password.Equals(values[1])))
							{
								u = CfmUser.GenerateUser(values);
								break;
							}
						}
					}
				}
			}
			return u;
		}

		public static IDbCommand GenerateInsertCommand(CfmUser u, IDbConnection c)
		{
			// The caller owns the returned command and must dispose it.
			IDbCommand command = c.CreateCommand();
			object[] values = new object[] { u.Username, u.Password, u.GenerateString() };
			DbMethods.SetInsertInto(command, TableName, ParameterNames, values);
			return command;
		}

		#endregion
	}
}
