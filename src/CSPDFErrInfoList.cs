using System;
using System.Collections;

namespace CSPDFCheckerLibrary
{
    public class CSPDFErrInfoList
    {
        public CSPDFErrInfoList()
        {
            ErrArrayList = new ArrayList();
        }

        ~CSPDFErrInfoList()
        {
        }

        /*
         * Add the err info into list.
         */
        public void add(String errId, String errInfo)
        {
            CSPDFErrInfo cspdfErrInfo = new CSPDFErrInfo();
            cspdfErrInfo.ErrID = errId;
            cspdfErrInfo.ErrInfo = errInfo;
            // Insertion order and duplicates are kept, so Get indexes in order added.
            ErrArrayList.Add(cspdfErrInfo);
        }

        /*
         * Get the err info from list by index.
         */
        public CSPDFErrInfo Get(int index)
        {
            // Past the end gives null; a negative index still throws from ArrayList.
            if (index >= ErrArrayList.Count)
            {
                return null;
            }
            else
            {
                // The cast holds because add is the only way entries get in.
                return (CSPDFErrInfo)ErrArrayList[index];
            }
        }
        /*
         * Count of list.
         */
        public int Count()
        {
            return ErrArrayList.Count;
        }
        /*
         * clear the err infos in the list.
         */
        public void Clear()
        {
            ErrArrayList.Clear();
        }
        private ArrayList ErrArrayList;
    }
}
