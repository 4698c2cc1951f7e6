/*
 * Runs IEnumerable sequences on a MonoBehaviour, with one Tick per Update. Each component keeps a
 * FIFO queue of pending sequences and a stack of running enumerators, and only the top enumerator
 * advances. Yielding an IEnumerable nests it on the stack, and any other yielded value becomes the
 * current output. When the stack empties, the next queued sequence starts. The static methods find
 * or add components on a GameObject, so sequences on one component run in order and sequences on
 * separate components run side by side.
 */
using UnityEngine;
using System.Collections.Generic;

public class Coroutines : MonoBehaviour
{
    /// <summary>
    /// Holds a live enumerator and the name that At reports. Nested enumerators inherit their
    /// parent's name.
    /// </summary>
    private class Executing
    {
        public System.Collections.IEnumerator mEnumerator;
        public string mName;

        public Executing(System.Collections.IEnumerator en, string name)
        {
            mEnumerator = en;
            mName = name;
        }
    }

    private class Pending
    {
        public System.Collections.IEnumerable mEnumerable;
        public string mName;

        public Pending(System.Collections.IEnumerable en, string name)
        {
            mEnumerable = en;
            mName = name;
        }
    }

    private Stack<Executing> mExecuting = new Stack<Executing>();
    private Queue<Pending> mQueue = new Queue<Pending>();
    private bool mPaused = false;
    /// <summary>
    /// Zero means no id. Append with a nonzero id sends work to the component holding the same
    /// value.
    /// </summary>
    private int mID = 0;
    /// <summary>
    /// The last value yielded that was not an IEnumerable. It is kept after sequences finish and is
    /// cleared only by Dump with deleteOutput.
    /// </summary>
    private object mCurrentOutput = null;

    private void Update()
    {
        Tick();
    }

    private void Tick()
    {
        if (!mPaused)
        {
            System.Collections.IEnumerator curEnumerator = null;
            if(mExecuting.Count > 0) {
                curEnumerator = mExecuting.Peek().mEnumerator;
            }

            if (curEnumerator != null)
            {
                if (curEnumerator.MoveNext())
                {
                    object value = curEnumerator.Current;
                    if (value is System.Collections.IEnumerable)
                    {
                        // The child is pushed but not stepped, so its first MoveNext runs on the
                        // next Tick. The parent continues only after the child has been popped.
                        mExecuting.Push(new Executing((value as System.Collections.IEnumerable).GetEnumerator(), mExecuting.Peek().mName));
                        return;
                    }
                    else
                    {
                        mCurrentOutput = value;
                    }
                }
                else
                {
                    // Popping does not advance the parent in this Tick. If the stack is now empty,
                    // Next pushes the following sequence, and that sequence's first step runs on
                    // the next Tick.
                    mExecuting.Pop();
                    if (mExecuting.Count == 0)
                    {
                        Next();
                    }
                }
            }
            else
            {
                Next();
            }
        }
    }

    private void PushCoroutine(System.Collections.IEnumerable co, string name)
    {
        mQueue.Enqueue(new Pending(co, name));

        // Starts at once only when the component is idle and this is the only queued entry. In
        // that case the first step runs synchronously inside Begin or Append.
        if (mExecuting.Count == 0 && mQueue.Count == 1)
        {
            Next();
            Tick();
        }
    }

    private void Dump(bool deleteOutput)
    {
        mQueue.Clear();
        mExecuting.Clear();

        if(deleteOutput) {
            Object obj = mCurrentOutput as Object;
            // The UnityEngine.Object bool check is false for null, for outputs that are not
            // Objects, and for objects already destroyed.
            if(obj) {
                GameObject.DestroyImmediate(obj);
            }
            mCurrentOutput = null;
        }
    }

    private void Next()
    {
        if (mQueue.Count > 0)
        {
            Pending pending = mQueue.Dequeue();
            Executing exec = new Executing(pending.mEnumerable.GetEnumerator(), pending.mName);

            mExecuting.Push(exec);
        }
    }

    private bool Busy()
    {
        return mExecuting.Count > 0 || mQueue.Count > 0;
    }

    static public void Begin(GameObject go, System.Collections.IEnumerable co, string name)
    {
        // Uses the first idle component. If every component is busy, a new one is added and runs
        // in parallel.
        Coroutines[] routines = go.GetComponents<Coroutines>();

        foreach (Coroutines c in routines)
        {
            if (!c.Busy())
            {
                c.PushCoroutine(co, name);
                return;
            }
        }

        Coroutines newCoroutine = go.AddComponent<Coroutines>();
        newCoroutine.PushCoroutine(co, name);
    }

    static public void Append(GameObject go, System.Collections.IEnumerable co, string name, int id = 0)
    {
        if(id != 0) {
            Coroutines[] routines = go.GetComponents<Coroutines>();

            foreach (Coroutines c in routines)
            {
                if (c.mID == id)
                {
                    c.PushCoroutine(co, name);
                    return;
                }
            }

            Coroutines newCoroutine = go.AddComponent<Coroutines>();
            newCoroutine.mID = id;
            newCoroutine.PushCoroutine(co, name);
        }
        else {
            // With id 0, GetComponent returns the first component whatever its mID, so the
            // sequence queues behind that component's work.
            Coroutines newCoroutine = go.GetComponent<Coroutines>();
            if(newCoroutine == null) newCoroutine = go.AddComponent<Coroutines>();
            newCoroutine.PushCoroutine(co, name);
        }
    }

    static public T GetOutput<T>(GameObject go, int id = 0)
        where T : class
    {
        Coroutines[] routines = go.GetComponents<Coroutines>();

        foreach (Coroutines c in routines)
        {
            // Returns the first match's output as T. The result is null if the output is another
            // type or if no component matches.
            if (c.mID == id)
            {
                return c.mCurrentOutput as T;
            }
        }

        return default(T);
    }

    static public void Pause(GameObject go)
    {
        // Pause, Resume, Finish and At act only on the first component.
        Coroutines coroutine = go.GetComponent<Coroutines>();

        if (coroutine != null)
        {
            coroutine.mPaused = true;
        }
    }

    static public void Resume(GameObject go)
    {
        Coroutines coroutine = go.GetComponent<Coroutines>();

        if (coroutine != null)
        {
            coroutine.mPaused = false;
        }
    }

    static public void Clear(GameObject go, bool deleteOutput = false)
    {
        Coroutines[] routines = go.GetComponents<Coroutines>();
        foreach(Coroutines c in routines) {
            c.Dump(deleteOutput);
        }
    }

    static public void Finish(GameObject go)
    {
        Coroutines coroutine = go.GetComponent<Coroutines>();

        if (coroutine != null)
        {
            bool paused = coroutine.mPaused;
            coroutine.mPaused = false;
            // Ticks synchronously until both the stack and the queue are empty, including nested
            // enumerators. The earlier pause state is restored afterwards.
            while (coroutine.mExecuting.Count > 0 || coroutine.mQueue.Count > 0)
            {
                coroutine.Tick();
            }
            coroutine.mPaused = paused;
        }
    }

    static public string At(GameObject go)
    {
        Coroutines coroutine = go.GetComponent<Coroutines>();
        string result = string.Empty;
        if (coroutine != null && coroutine.mExecuting.Count > 0)
        {
            result = coroutine.mExecuting.Peek().mName;
        }
        return result;
    }

    static public bool Busy(GameObject go)
    {
        Coroutines[] coroutines = go.GetComponents<Coroutines>();
        foreach(Coroutines cor in coroutines) {
            if (cor.mExecuting.Count > 0 || cor.mQueue.Count > 0) {
                return true;
            }
        }
        return false;
    }
}
