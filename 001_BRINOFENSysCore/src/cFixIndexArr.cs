using System.Collections;
using System.Collections.Generic;

namespace BRINOFEN.Sys.Core
{
    /// <summary>
    /// cFixIndexArr has indexes that are always valid when added, even if
    /// other items have been added or if other items have been deleted.
    /// Simply put, it's a collection that guarantees index validity.
    /// </summary>
    public class cFixIndexArr<T> : IEnumerable<T>
    {
        //The actual values
        List<T> m_valArr;

        //Contains information about the deleted items
        //to properly maintain the underlying value indexes
        List<cItem> m_deletedIndexArr;

        //The amount of items in the collection
        int m_count;
        //The index for the first free index
        int m_firstFreeIndex;

        /// <summary>
        /// Constructs a fixed array collection with the default capacity to allocate
        /// </summary>
        public cFixIndexArr(int defaultCapacity)
        {
            // -1 marks an empty free list; every link field uses the same sentinel.
            m_count = 0;
            m_firstFreeIndex = -1;

            m_deletedIndexArr = new List<cItem>(defaultCapacity);
            m_valArr = new List<T>(defaultCapacity);
        }

        /// <summary>
        /// Returns the actual control list. Even though it's public, try not modifying it. It will not
        /// break anything, but results are arbitrary
        /// </summary>
        public List<cItem> xRawControlArr { get { return m_deletedIndexArr; } }

        /// <summary>
        /// Returns the actual stored values(free spots have default values).
        /// </summary>
        //Attention: If you rely on this to add values to the underlying collection,
        //since this will be corrupted. Use the provided collection functions.
        public List<T> RawValues { get { return m_valArr; } }

        /// <summary>
        /// Returns the amount of items stored in this collection
        /// </summary>
        public int Count { get { return m_count; } }

        /// <summary>
        /// Checks to see if an index has a value in it
        /// </summary>
        /// <returns>True if there is a valid value in it, false otherwise</returns>
        public bool HasItem(int index)
        {   
            //See if there's an item at the index
            cItem item = m_deletedIndexArr[index];

            return item.m_hasValue;
        }

        /// <summary>
        /// Returns the value at a specific index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T this[int index]
        {
            get
            {
                return m_valArr[index];
            }
            set
            {   
                //The only things
                //we know is that we cannot have an index more than we have(the amount of deleted items + the count)
                int totalSpots = m_deletedIndexArr.Count;

                // Writing past the end grows both lists in step, one slot at a time. Each new slot
                // is pushed onto the front of the free list. Example: with 2 slots and no free
                // ones, setting index 4 adds slots 2, 3 and 4. The free list is then 4, 3, 2, and
                // slot 4 is taken out of it below.
                while (totalSpots <= index)
                {
                    //Add some dummy stuff
                    cItem dummyItem = new cItem();

                    //To point to the current first free index
                    if (m_firstFreeIndex != -1)
                    {
                        var curFreeItem = m_deletedIndexArr[m_firstFreeIndex];
                        // The old head gains a back link to the new slot, which becomes the head.
                        curFreeItem.m_prevFree = totalSpots;
                        m_deletedIndexArr[m_firstFreeIndex] = curFreeItem;
                    }

                    //Haven't been allocated, need to allocate a new item
                    dummyItem.m_prevFree = -1;
                    dummyItem.m_nextFree = m_firstFreeIndex;

                    dummyItem.m_hasValue = false;

                    m_deletedIndexArr.Add(dummyItem);
                    m_valArr.Add(default(T));

                    // Setting the head here relies on the new slot's index equalling the old
                    // count, since it was just appended.
                    m_firstFreeIndex = totalSpots;
                    totalSpots++;
                }

                //The item is guaranteed to exist at this point,
                //but is it a deleted one?
                var curItem = m_deletedIndexArr[index];

                if (curItem.HasValue)
                {
                    //The index already has a value, just overwrite it
                    m_valArr[index] = value;
                }
                else
                {   
                    //Actually put the value in the array
                    m_valArr[index] = value;

                    // Read the links before clearing them; they are needed to splice this slot out
                    // of the free list.
                    var prevFreeItem = curItem.m_prevFree;
                    var nextFreeItem = curItem.m_nextFree;

                    //If we were free, setting a value means that
                    //we have a value. The next free item references
                    //us, but we're still free(but we obviously can't access them
                    //directly).
                    curItem.m_hasValue = true;
                    curItem.m_nextFree = -1;
                    curItem.m_prevFree = -1;

                    m_deletedIndexArr[index] = curItem;

                    //If we were the first free index, the next one takes over
                    if (m_firstFreeIndex == index)
                    {
                        // The head has no previous link, so advancing the head is the only unlink
                        // needed on that side.
                        m_firstFreeIndex = nextFreeItem;
                    }

                    //If we have a previous link, fix up the previous index
                    //to point to the next(which might be -1, don't know and don't care).
                    if (prevFreeItem != -1)
                    {
                        var prevItem = m_deletedIndexArr[prevFreeItem];
                        prevItem.m_nextFree = nextFreeItem;
                        m_deletedIndexArr[prevFreeItem] = prevItem;
                    }

                    //If we have a next link, fix up the index to point to the previous
                    //link
                    if(nextFreeItem != -1)
                    {
                        // The two fixups keep the list doubly linked, so any free slot can be
                        // claimed in constant time, not only the head.
                        var nextItem = m_deletedIndexArr[nextFreeItem];
                        nextItem.m_prevFree = prevFreeItem;
                        m_deletedIndexArr[nextFreeItem] = nextItem;
                    }

                    // Count grows only when a free slot is filled; overwriting an occupied slot
                    // leaves it unchanged.
                    ++m_count;
                }
            }
        }

        /// <summary>
        /// Removes an item from the underlying list at specific index
        /// </summary>
        /// <returns>True if the item is removed(it's a good index and had a value to remove),
        /// False if you're trying to remove something that was already deleted</returns>
        public virtual bool Remove(int index)
        {
            //We don't care about the underlying data type, so
            //we just need to fix up the index array

            var deletedItem = m_deletedIndexArr[index];

            // Removing an already free slot would link it into the list twice, so it is refused.
            // An index beyond the list throws rather than returning false.
            if (!deletedItem.HasValue)
                return false;

            //If there are no free items then
            //we've created a new one
            if (m_firstFreeIndex == -1)
            {
                m_firstFreeIndex = index;
                //No next or previous item(we're the only free item)
                m_valArr[index] = default(T);
                deletedItem.m_nextFree = -1;
                deletedItem.m_prevFree = -1;
                deletedItem.m_hasValue = false;

                m_deletedIndexArr[index] = deletedItem;
                --m_count;
                return true;
            }

            //Stick the value we're deleting at the front
            //of the free list and get the next free value
            var prevFreeItem = m_deletedIndexArr[m_firstFreeIndex];
            // A freed slot always becomes the new head, so the old head must point back to it.
            prevFreeItem.m_prevFree = index;
            m_deletedIndexArr[m_firstFreeIndex] = prevFreeItem;

            m_valArr[index] = default(T);

            deletedItem.m_nextFree = m_firstFreeIndex;
            deletedItem.m_prevFree = -1;
            deletedItem.m_hasValue = false;
            m_deletedIndexArr[index] = deletedItem;

            m_firstFreeIndex = index;
            --m_count;

            return true;
        }

        /// <summary>
        /// Adds a value to the underlying collection
        /// </summary>
        /// <param name="o"></param>
        /// <returns>The index of the item, so that it can be retrieved later</returns>
        public virtual int Add(T o)
        {
            //If there are no free items, we have to enlarge the list
            //and add a link to the new item
            if (m_firstFreeIndex == -1)
            {
                cItem freeItem = new cItem();
                freeItem.m_nextFree = -1;
                freeItem.m_prevFree = -1;

                freeItem.m_hasValue = true;

                m_deletedIndexArr.Add(freeItem);

                m_valArr.Add(o);
                m_count++;
                // With an empty free list every slot is occupied, so the count equals the list
                // length and count - 1 is the appended position.
                return m_count - 1;
            }

            //We're storing the value in the first free spot
            //and we
            //need to set the item's index to the next free item
            int newIndex            = m_firstFreeIndex;
            // Add always reuses the head of the free list, so the most recently freed position is
            // handed out first.
            int newFirstFreeIndex   = m_deletedIndexArr[m_firstFreeIndex].m_nextFree;

            cItem validItem = new cItem();
            validItem.m_nextFree = newFirstFreeIndex;
            validItem.m_prevFree = -1;
            validItem.m_hasValue = true;

            //Has to be valid at this point because
            //otherwise m_firstFreeIndex == -1
            m_deletedIndexArr[newIndex] = validItem;

            //Adding the value
            m_valArr[newIndex] = o;

            //Setting the new first free index
            m_firstFreeIndex = newFirstFreeIndex;
            ++m_count;

            //Return the old first index, since that's our new index
            return newIndex;
        }

        /// <summary>
        /// Clears the underlying collection
        /// </summary>
        public void Clear()
        {
            // Clearing drops all positions; indexes handed out earlier no longer refer to
            // anything.
            m_deletedIndexArr.Clear();
            m_valArr.Clear();
            m_count = 0;
            m_firstFreeIndex = -1;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new cEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new cEnumerator<T>(this);
        }
    }
}
