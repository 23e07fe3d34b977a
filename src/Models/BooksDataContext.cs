/*
 * Maps four database tables to LINQ to SQL entity classes and queries them through a data context
 * whose connection is built from the BooksConnectionString entry in the application configuration.
 * Book points to its Publisher through PublisherID, and AuthorBookDetail links authors to books
 * with a two-column key.
 */
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace testBooksDb.Models
{
	public class BooksDataContext : DataContext
	{
		public BooksDataContext() : base(Connect()) { }

		/// <summary>
		/// Picks the provider factory by the setting's provider name, so configuration rather than
		/// code decides which ADO.NET provider is used; if the entry is missing, setting is null
		/// and reading ProviderName throws.
		/// </summary>
		static DbConnection Connect()
		{
			var setting = ConfigurationManager.ConnectionStrings["BooksConnectionString"];
			var connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
			connection.ConnectionString = setting.ConnectionString;
			return connection;
		}

		public Table<Book> Books { get { return GetTable<Book>(); } }
		public Table<Publisher> Publishers { get { return GetTable<Publisher>(); } }
		public Table<Author> Authors { get { return GetTable<Author>(); } }
		public Table<AuthorBookDetail> AuthorBookDetails { get { return GetTable<AuthorBookDetail>(); } }
	}

	[Table(Name = "Books")]
	public class Book
	{
		private EntityRef<Publisher> _Publisher;

		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public int BookID { get; set; }
		[Column]
		public string Title { get; set; }
		[Column]
		public string Date { get; set; }
		[Column]
		public int PublisherID { get; set; }

		[Association(Storage = "_Publisher", ThisKey = "PublisherID", IsForeignKey = true)]
		public Publisher Publisher
		{
			get { return _Publisher.Entity; }
			// Assigning a publisher also copies its PublisherID into the foreign key column;
			// assigning null leaves PublisherID unchanged.
			set
			{
				_Publisher.Entity = value;
				if (value != null)
					PublisherID = value.PublisherID;
			}
		}
	}

	[Table(Name = "Publishers")]
	public class Publisher
	{
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public int PublisherID { get; set; }
		[Column]
		public string Name { get; set; }
	}

	[Table(Name = "Authors")]
	public class Author
	{
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public int AuthorID { get; set; }
		[Column]
		public string FirstName { get; set; }
		[Column]
		public string LastName { get; set; }
	}

	[Table(Name = "AuthorBookDetails")]
	public class AuthorBookDetail
	{
		[Column(IsPrimaryKey = true)]
		public int AuthorID { get; set; }
		[Column(IsPrimaryKey = true)]
		public int BookID { get; set; }
	}
}
