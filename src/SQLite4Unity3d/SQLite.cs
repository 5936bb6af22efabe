/*
 * Defines the exceptions the SQLite wrapper raises, each carrying the SQLite3 result code that
 * caused it. Because the constructors are protected, instances are made through the static New
 * factories. The not-null variant can also report which mapped columns of the offending object
 * hold null.
 */
#pragma warning disable 1591 // xml doc comments

#define USE_CSHARP_SQLITE
#define USE_NEW_ASYNC
#define ASYNC
#define PLATFORM_SUPPORTS_TASKS

using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;

using SQLite4Unity3d;

namespace SQLite4Unity3d
{
    public class SQLiteException : Exception
	{
		/// <summary>
		/// Set only by the constructor, so it always matches the code the exception was created
		/// with.
		/// </summary>
		public SQLite3.Result Result{get;private set;}
		
		protected SQLiteException (SQLite3.Result r,string message) : base(message)
		{
			Result = r;
		}
		
		public static SQLiteException New(SQLite3.Result r,string message)
		{
			return new SQLiteException(r,message);
		}
	}
	
	public class NotNullConstraintViolationException :  SQLiteException
	{
		public IEnumerable<TableMapping.Column> Columns{get;protected set;}
		
		protected NotNullConstraintViolationException (SQLite3.Result r,string message)
            : this(r, message, null, null)
		{
		}

        protected NotNullConstraintViolationException(SQLite3.Result r, string message, TableMapping mapping, object obj)
            : base(r, message)
		{
            if (mapping != null && obj != null)
            {
                // This is a deferred LINQ query, so column values are read when Columns is
                // enumerated, not here, and later changes to obj show up. Columns stays null when
                // mapping or obj is missing.
                this.Columns = from c in mapping.Columns
                               where !c.IsNullable && c.GetValue(obj) == null
                               select c;
            }
		}
		
		/// <summary>
		/// The new modifier hides the base New, so calls through this type build the not-null
		/// variant with no column list.
		/// </summary>
		public static new NotNullConstraintViolationException New (SQLite3.Result r, string message)
		{
            return new NotNullConstraintViolationException(r, message);
		}
		
		public static NotNullConstraintViolationException New (SQLite3.Result r, string message, TableMapping mapping, object obj)
		{
			return new NotNullConstraintViolationException (r, message, mapping, obj);
		}
		
		/// <summary>
		/// Copies the result code and message from an existing exception and adds the column
		/// details.
		/// </summary>
		public static NotNullConstraintViolationException New (SQLiteException exception, TableMapping mapping, object obj)
		{
			return new NotNullConstraintViolationException (exception.Result, exception.Message, mapping, obj);
		}		
	}
}
