/*
 * A bounded ring-buffer queue for passing items between threads. Enqueue and Dequeue take the same
 * lock and map the ever-growing head and tail counters onto the array by modulo.
 */
using System.Threading;

//多线程使用的队列
public class LockFreeQueue<T>
{
    public int head = 0;
    public int tail = 0;
    public T[] items;
    private int capacity = 0;
    private readonly object syncRoot = new object();

    public LockFreeQueue()
        : this(64)
    { }

    public LockFreeQueue(int count)
    {
        items = new T[count];
        tail = head = 0;
        capacity = count;
    }

    public int Count
    {
        get
        {
            return tail - head;
        }
    }

    public bool IsEmpty()
    {
        return head == tail;
    }

    public void Clear()
    {
        head = tail = 0;
    }

    bool IsFull()
    {
        return (tail - head) >= capacity;

    }

    public void Enqueue(T item)
    {
        lock (syncRoot)
        {
            // When full, the producer waits in 1 ms slices and rechecks until a Dequeue frees a
            // slot.
            while (IsFull())
            {
                Monitor.Wait(syncRoot, 1);
            }

            // With capacity 64, tail 65 lands in slot 1.
            int fPCell = tail % capacity;

            items[fPCell] = item;
            tail++;
        }
    }

    public T Dequeue()
    {
        lock (syncRoot)
        {
            // An empty queue returns default(T) instead of throwing, so a stored default value
            // can't be told apart from empty.
            if (IsEmpty())
            {
                return default(T);
            }

            int rPCell = head % capacity;
            T dataOut = items[rPCell];
            head++;
            return dataOut;
        }
    }
}
