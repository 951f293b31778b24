/*
 * Maps the SellingPointDB database's dbo.Users table with LINQ to SQL, separately from the Entity
 * Framework context the repositories use. The data context hands out the Users table. Each User
 * property setter reports a change before and after storing the new value, which lets the context
 * track edits. All constructors share one static attribute-based mapping source unless the caller
 * passes another.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Configuration;

namespace EAD_Project_Bootstrap
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "SellingPointDB")]
    public partial class SellingPointClassesDataContext : System.Data.Linq.DataContext
    {

        /// <summary>
        /// Built once and shared by all instances; it reads the Table and Column attributes on the
        /// classes below.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Reads the SellingPointDBConnectionString entry from configuration; if that entry is
        /// absent, ConnectionStrings returns null and this constructor throws.
        /// </summary>
        public SellingPointClassesDataContext() :
                base(global::System.Configuration.ConfigurationManager.ConnectionStrings["SellingPointDBConnectionString"].ConnectionString, mappingSource)
        {
        }

        /// <summary>
        /// The remaining overloads take a connection string or an open connection, and optionally a
        /// different mapping source.
        /// </summary>
        public SellingPointClassesDataContext(string connection) :
                base(connection, mappingSource)
        {
        }

        public SellingPointClassesDataContext(System.Data.IDbConnection connection) :
                base(connection, mappingSource)
        {
        }

        public SellingPointClassesDataContext(string connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        public SellingPointClassesDataContext(System.Data.IDbConnection connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        /// <summary>
        /// GetTable returns the context's table for User, through which Users rows are queried and
        /// changed.
        /// </summary>
        public Table<User> Users
        {
            get
            {
                return this.GetTable<User>();
            }
        }
    }
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Users")]
    public partial class User : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One shared args object with an empty property name, reused for every PropertyChanging
        /// event.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Id;

        private string _Name;

        private string _Password;

        private string _Mobile;

        public User()
        {
        }

        /// <summary>
        /// Identity key filled in by the database; AutoSync.OnInsert copies the generated value
        /// back into the object after an insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Assigning the same value raises no events, so unchanged assignments are not
                // recorded as edits.
                if ((this._Id != value))
                {
                    // Changing is raised before the field is written, so a listener still sees the
                    // old value.
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Name, Password and Mobile follow the same pattern, each mapped to a VarChar(50) column
        /// without NOT NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "VarChar(50)")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Password", DbType = "VarChar(50)")]
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                if ((this._Password != value))
                {
                    this.SendPropertyChanging();
                    this._Password = value;
                    this.SendPropertyChanged("Password");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Mobile", DbType = "VarChar(50)")]
        public string Mobile
        {
            get
            {
                return this._Mobile;
            }
            set
            {
                if ((this._Mobile != value))
                {
                    this.SendPropertyChanging();
                    this._Mobile = value;
                    this.SendPropertyChanged("Mobile");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Creates new args on each call, carrying the name of the changed property.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
