/*
 * Hands out increasing ids. CreateNewID increments first and then returns, so a generator created
 * with 9999 gives 10000, then 10001.
 */
using System;

namespace Zalletix.Model
{
    [Serializable]
    public class IDGenerator
    {
        private long currentID = -1;

        private IDGenerator()
        {
        }

        public IDGenerator(long currentid)
        {
            currentID = currentid;
        }

        public long CurrentID
        {
            get { return currentID; }
            // Setting this moves where numbering continues; the next id is this value plus one.
            set { currentID = value; }
        }

        public long CreateNewID()
        {
            currentID++;

            return currentID;
        }
    }
}
