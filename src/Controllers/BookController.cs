/*
 * An ASP.NET MVC controller that serves list, detail, create, edit and delete pages for books, add
 * and list pages for authors and publishers, and pages that link or unlink an author and a book.
 * Every action works through one LINQ to SQL data context kept in a field: it queries tables,
 * queues inserts or deletes, and SubmitChanges writes them. GET actions put dropdown items or
 * looked-up names into ViewData and return a view. POST actions read form values and submit, then
 * redirect to a list on success or back to a form on failure. Author-book links are
 * AuthorBookDetails rows that pair an AuthorID with a BookID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using testBooksDb.Models;

namespace testBooksDb.Controllers
{
	public class BookController : Controller
	{
		/// <summary>
		/// Each controller instance gets its own context. Entities it loads are tracked, so edits
		/// made to them in an action are saved by that context's SubmitChanges.
		/// </summary>
		private BooksDataContext db = new BooksDataContext();

		//
		// GET: /Book/

		public ActionResult Index()
		{
			return View(db.Books);
		}

		//
		// GET: /Book/Details/5

		public ActionResult Details(int id)
        {
            var bks = from book in db.Books
                      where book.BookID == id
                      select book;
            // First throws when no book has this id, so an unknown id fails here.
            var bk = bks.First();

            // The publisher is found through the book's PublisherID, and First throws if no
            // publisher matches it.
            var pubs = from publisher in db.Publishers
                       where publisher.PublisherID == bk.PublisherID
                       select publisher;
            var pub = pubs.First();
            ViewData["pub"] = pub.Name;

            var authBookDets = from bookAuth in db.AuthorBookDetails
                           where bookAuth.BookID == id
                           select bookAuth.AuthorID;

			var authorNames = new List<string>();

            // Each linked author id is looked up separately and shown as first and last name
            // joined by a space, so "Ann" and "Lee" become "Ann Lee".
            foreach (var a_id in authBookDets)
			{
                var auth = db.Authors.SingleOrDefault(a => a.AuthorID == a_id);
				authorNames.Add(auth.FirstName + ' ' + auth.LastName);
			}

			// A book with no linked authors shows a single "None" entry rather than an empty list.
			if (authorNames.Count == 0)
				authorNames.Add("None");

		    ViewData["authors"] = authorNames;
			return View(bk);
		}

		//
		// GET: /Book/AddAuthorBook
		public ActionResult AddAuthorBook(int id, string author)
		{
			// The author dropdown preselects the entry whose "First Last" text equals author, so
			// passing no author marks nothing unless an author is named "None".
			if (author == null)
				author = "None";

			// The book whose BookID equals id is preselected. The query is deferred and runs when
			// the view enumerates it.
			ViewData["BookID"] = db.Books.Select(b => new SelectListItem()
			{
				Value = b.BookID.ToString(),
				Text = b.Title,
				Selected = b.BookID == id

			});

			ViewData["AuthorID"] = db.Authors.Select(a => new SelectListItem()
			{
				Value = a.AuthorID.ToString(),
				Text = a.FirstName + " " + a.LastName,
				Selected = (a.FirstName + " " + a.LastName == author)
			});

			return View();
		}

		//
		// POST: /Book/AddAuthorBook
		[HttpPost]
		public ActionResult AddAuthorBook(AuthorBookDetail detail)
		{
			try
			{
				// The ids are read from the request fields named AuthorID and BookID, not from the
				// bound detail parameter. A missing field converts to 0, and a non-numeric one
				// throws FormatException, which is caught below.
				int authorID = Convert.ToInt32(Request["AuthorID"]);
				int bookID = Convert.ToInt32(Request["BookID"]);

				AuthorBookDetail abd = new AuthorBookDetail();
				abd.AuthorID = authorID;
				abd.BookID = bookID;

				db.AuthorBookDetails.InsertOnSubmit(abd);
				db.SubmitChanges();
			}
			catch
			{
				return RedirectToAction("AddAuthorBook");
			}
			
			return RedirectToAction("Index");
		}

		//
		// GET: /Book/DeleteAuthorBook
		public ActionResult DeleteAuthorBook(int id, string author)
		{
			if (author == null)
				author = "None";

			ViewData["BookID"] = db.Books.Select(b => new SelectListItem()
			{
				Value = b.BookID.ToString(),
				Text = b.Title,
				Selected = b.BookID == id
			});

			ViewData["AuthorID"] = db.Authors.Select(a => new SelectListItem()
			{
				Value = a.AuthorID.ToString(),
				Text = a.FirstName + " " + a.LastName,
				Selected = (a.FirstName + " " + a.LastName == author)
			});

			return View();
		}

		//
		// POST: /Book/DeleteAuthorBook
		[HttpPost]
		public ActionResult DeleteAuthorBook(AuthorBookDetail detail)
		{
			// These conversions sit outside the try, so a non-numeric field throws out of the
			// action instead of redirecting.
			int authorID = Convert.ToInt32(Request["AuthorID"]);
			int bookID = Convert.ToInt32(Request["BookID"]);

			try
			{
				// Both ids must match. First throws when no such link exists, and the catch turns
				// that into a redirect back to the form.
				var authorBookDetails = from abd in db.AuthorBookDetails
				                        where abd.AuthorID == authorID
				                              & abd.BookID == bookID
				                        select abd;

				db.AuthorBookDetails.DeleteOnSubmit(authorBookDetails.First());
				db.SubmitChanges();
			}
			catch
			{
				return RedirectToAction("DeleteAuthorBook");
			}

			return RedirectToAction("Index");
		}

		//
		// GET: /Book/Edit/5

		public ActionResult Edit(int id)
		{
			var books = from book in db.Books
						where book.BookID == id
						select book;

			var publishers = from pubs in db.Publishers
							 select pubs.Name;

			// Each dropdown item's Value is the name's array index as text, not its PublisherID,
			// so the third name gets "2". The POST Edit adds 1 to this index to get a PublisherID.
			var pubsArr = publishers.ToArray();

			var pubsList = new List<SelectListItem>();

			for (int i = 0; i < publishers.Count(); i++)
			{
				// The item whose name equals the book's current publisher name is marked selected.
				string pubName = books.First().Publisher.Name;

				SelectListItem item = new SelectListItem()
				{
					Text = pubsArr[i],
					Value = i.ToString(),
					Selected = pubsArr[i] == pubName
				};

				pubsList.Add(item);
			}

			ViewData["pubs"] = pubsList;

			return View(books.First());
		}

		//
		// POST: /Book/Edit/5
		[HttpPost]
		public ActionResult Edit(int id, FormCollection collection)
		{
			try
			{
				Book book = db.Books.SingleOrDefault(b => b.BookID == id);
				
				book.Title = collection["Title"];
				book.Date = collection["Date"];
				// The chosen index is read from the form field named after the book's current
				// publisher. With a value of "0", idOfReturned becomes 1.
				var publisher = collection[book.Publisher.Name];
				var idOfReturned = Convert.ToInt32(publisher) + 1;
                var pubs = from pub in db.Publishers
						   where pub.PublisherID == idOfReturned
						   select pub;
				book.Publisher = pubs.First();

				db.SubmitChanges();

				return RedirectToAction("Index");
			}
			catch
			{
				// A missing book, a bad field or an unknown publisher id all lead back to the Edit
				// GET.
				return RedirectToAction("Edit");
			}
		}

		//
		// GET: /Book/Delete/5

		public ActionResult Delete(int id)
		{
            var books = from book in db.Books
                        where book.BookID == id
                        select book;

            // An empty message makes the confirmation page show no error.
            ViewData["DeleteError"] = "";
			return View(books.First());
		}

		//
		// POST: /Book/Delete/5
		[HttpPost]
		public ActionResult Delete(int id, string ConfirmButton)
		{
            var books = from book in db.Books
                        where book.BookID == id
                        select book;

            try
            {
                db.Books.DeleteAllOnSubmit(books);
                db.SubmitChanges();

                return RedirectToAction("Index");
            }
            catch
            {
                // Any failure on submit is shown as this author-reference message, and the book is
                // loaded again to redisplay it.
                ViewData["DeleteError"] = "  Can't delete - Author Reference(s)  ";
                return View(books.First());
            }

		}

		//
		// GET: /Book/Create

		public ActionResult Create()
		{
			// Unlike Edit, these dropdown items use the real PublisherID as their value.
			ViewData["PublisherID"] = db.Publishers.Select(p => new SelectListItem()
			{
				Value = p.PublisherID.ToString(),
				Text = p.Name
			});
			return View();
		}

		//
		// POST: /Book/Create

		[HttpPost]
		public ActionResult Create(Book book)
		{
			try
			{
				db.Books.InsertOnSubmit(book);
				db.SubmitChanges();
				return RedirectToAction("Index");
			}
			catch (Exception e)
			{
				// The exception text becomes a model-level error. The GET Create is called
				// directly to rebuild the dropdown and return the form with that error.
				ModelState.AddModelError("", e.Message);
				return Create();
			}
		}
		//
		//  MY USER DEFINED METHODS
		//

		//
		//  Author database fn's
		//

		//
		// GET: /Book/ViewAuthors

		public ActionResult ViewAuthors()
		{
			return View(db.Authors);
		}

		//
		// GET: /Book/AddAuthor

		public ActionResult AddAuthor()
		{
			return View();
		}

		//
		// POST: /Book/AddAuthor

		[HttpPost]
		public ActionResult AddAuthor(Author author)
		{
			try
			{
				db.Authors.InsertOnSubmit(author);
				db.SubmitChanges();
			}
			catch
			{
				// On failure the form is returned without any error message.
				return View();
			}
			return RedirectToAction("ViewAuthors");
		}

		//
		//  Publisher database fn's
		//

		//
		// GET: /Book/ViewPublishers

		public ActionResult ViewPublishers()
		{
			return View(db.Publishers);
		}

		//
		// GET: /Book/AddPublisher

		[HttpGet]
		public ActionResult AddPublisher()
		{
			return View();
		}

		//
		// POST: /Book/AddPublisher

		[HttpPost]
		public ActionResult AddPublisher(Publisher publisher)
		{
			try
			{
				db.Publishers.InsertOnSubmit(publisher);
				db.SubmitChanges();
			}
			catch
			{
				return View();
			}
			return RedirectToAction("ViewPublishers");
		}

		public ActionResult ViewBookAuthors()
		{
			ViewData["BookID"] = db.Books.Select(b => new SelectListItem()
			{
				Value = b.BookID.ToString(),
				Text = b.Title
			});
			return View();
		}

		//
		// POST: /Book/ViewBookAuthors

		[HttpPost]
		public ActionResult ViewBookAuthors(int id)
		{
            // The names are built the same way as in Details but with no "None" fallback, so a
            // book with no links gives an empty list.
            var authBookDets = from bookAuth in db.AuthorBookDetails
			                   where bookAuth.BookID == id
			                   select bookAuth.AuthorID;

			var authorNames = new List<string>();

            foreach (var a_id in authBookDets)
			{
                var auth = db.Authors.SingleOrDefault(a => a.AuthorID == a_id);
				authorNames.Add(auth.FirstName + ' ' + auth.LastName);
			}

			return View(authorNames);
		}
	}
}
