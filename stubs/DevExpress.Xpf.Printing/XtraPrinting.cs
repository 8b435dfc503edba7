// Stands in for DevExpress.XtraPrinting's printing system, document and bookmark tree.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraPrinting
{
    public interface IBookmarkNodeCollection : IEnumerable<BookmarkNode>
    {
        int Count { get; }
    }

    public class BookmarkNodeCollection : Collection<BookmarkNode>, IBookmarkNodeCollection
    {
    }

    public class BookmarkNode
    {
        private readonly BookmarkNodeCollection _nodes = new BookmarkNodeCollection();

        public BookmarkNode(string text, int pageIndex, string indices)
        {
            Text = text;
            PageIndex = pageIndex;
            Indices = indices;
        }

        public string Text { get; private set; }

        public int PageIndex { get; private set; }

        public string Indices { get; private set; }

        public IBookmarkNodeCollection Nodes
        {
            get { return _nodes; }
        }

        public void Add(BookmarkNode child)
        {
            _nodes.Add(child);
        }
    }

    public class Document
    {
        private readonly BookmarkNodeCollection _bookmarkNodes = new BookmarkNodeCollection();

        public IBookmarkNodeCollection BookmarkNodes
        {
            get { return _bookmarkNodes; }
        }

        public int PageCount { get; internal set; }

        /// <summary>
        /// Every document gets one page and at most one bookmark, the report's own; DevExpress
        /// builds pages and bookmarks from the report's contents.
        /// </summary>
        internal void Reset(string rootBookmark)
        {
            _bookmarkNodes.Clear();
            if (!string.IsNullOrEmpty(rootBookmark))
            {
                _bookmarkNodes.Add(new BookmarkNode(rootBookmark, 0, "0"));
            }
            PageCount = 1;
        }
    }

    public class PrintingSystem : Native.PrintingSystemBase
    {
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public class PrintingSystemBase : IDisposable
    {
        private readonly Document _document = new Document();

        public Document Document
        {
            get { return _document; }
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
