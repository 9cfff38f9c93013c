using System;

namespace SuperScrollView
{
    /// <summary>
    /// Where the pull lists get their data: the page that shows a list sets the request that refreshes
    /// it and the one that loads its next page, and the list's pull gestures run them. There is one
    /// shared instance, so the page that set them last is the one a pull reloads.
    /// </summary>
    public class DataSourceMgr
    {
        static DataSourceMgr instance;

        public static DataSourceMgr Get
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataSourceMgr();
                }
                return instance;
            }
        }

        public Action mDoRefreshDataSource;
        public Action mDoLoadMoreDataSource;
    }
}
