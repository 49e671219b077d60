/*
 * Funnels content loads and arbitrary delegates onto one designated main thread. On the main
 * thread an operation runs at once; on any other thread it is added to a locked queue, and the
 * caller may wait on an event kept for its thread. The main thread must call LoadAll regularly: it
 * runs the queued operations in order, clears the queue and pulses every event so waiting threads
 * resume. The plain Load overloads skip the queue and load on whatever thread calls them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class AsyncLoader
    {
        /// <summary>
        /// Signature for arbitrary work passed to PerformGenericOperation.
        /// </summary>
        public delegate void GenericOpDelegate();
        /// <summary>
        /// Pending operations, guarded by locking the list itself; other threads add to it and
        /// LoadAll drains it.
        /// </summary>
        private List<Operation> operations = new List<Operation>();
        /// <summary>
        /// One event per thread that has ever blocked; it is created on first use and kept
        /// afterwards, so UnblockAll pulses all of them.
        /// </summary>
        private Dictionary<Thread, ManualResetEvent> manualEvents = new Dictionary<Thread, ManualResetEvent>();

        private ContentManager contentManager;
        /// <summary>
        /// Decides whether an operation runs immediately or is queued, and is the only thread
        /// allowed to call LoadAll.
        /// </summary>
        private Thread mainThread;

        /// <summary>
        /// Distinct textures handed out by Load(string); a texture's position plus one is its ID.
        /// </summary>
        private List<Texture2D> textures = new List<Texture2D>();

        public AsyncLoader(ContentManager contentManager, Thread mainThread)
        {
            this.contentManager = contentManager;
            this.mainThread = mainThread;
        }

        /// <summary>
        /// Looks up or creates this thread's event under the dictionary lock, then waits outside
        /// the lock so UnblockAll can take it.
        /// </summary>
        private void Block()
        {
            ManualResetEvent mre;
            lock (manualEvents)
            {
                if (!manualEvents.ContainsKey(Thread.CurrentThread))
                {
                    manualEvents.Add(Thread.CurrentThread, new ManualResetEvent(false));
                }

                mre = manualEvents[Thread.CurrentThread];
            }
            mre.WaitOne();
        }

        private void UnblockAll()
        {

            lock (manualEvents)
            {
                foreach (ManualResetEvent mre in manualEvents.Values)
                {
                    mre.Set();
                    // Set, short sleep, then Reset lets woken threads leave WaitOne while later
                    // Block calls still wait; events are pulsed one after another.
                    Thread.Sleep(1);
                    mre.Reset();
                }
            }
        }

        public T Load<T>(string assetName) where T : class
        {
            return Load<T>(assetName, false);
        }

        /// <summary>
        /// When alwaysThreadSafe is false, ContentManager is called on the current thread with no
        /// queuing.
        /// </summary>
        public T Load<T>(string assetName, bool alwaysThreadSafe) where T : class
        {
            if (alwaysThreadSafe)
            {
                return LoadThreadSafe<T>(assetName);
            }
            else
            {
                LoadContentOperation<T> loadContentOperation = new LoadContentOperation<T>(contentManager, assetName);
                loadContentOperation.Execute();

                return loadContentOperation.LoadedContent;
            }
        }

        public T LoadThreadSafe<T>(string assetName) where T : class
        {
            LoadContentOperation<T> loadContentOperation = new LoadContentOperation<T>(contentManager, assetName);

            // Blocking returns only after LoadAll has executed the queued operation, so
            // LoadedContent is filled when it is read below.
            Perform(loadContentOperation, true);

            return loadContentOperation.LoadedContent;
        }

        /// <summary>
        /// Runs the operation on the main thread: at once when called there, else queued for the
        /// next LoadAll, with the calling thread waiting for it when block is set.
        /// </summary>
        private void Perform(Operation operation, bool block)
        {
            //since the main thread is always guaranteed to succeed to obtain the lock
            //we execute the operation directly
            if (Thread.CurrentThread == mainThread)
            {
                operation.Execute();
            }
            else
            {
                lock (operations)
                {
                    operations.Add(operation);
                }

                // Without block the caller returns at once and the operation runs during a later
                // LoadAll.
                if (block)
                {
                    Block();
                }
            }
        }

        public TaggedTexture2D Load(string assetName)
        {
            LoadContentOperation<Texture2D> loadContentOperation = new LoadContentOperation<Texture2D>(contentManager, assetName);
            loadContentOperation.Execute();

            // Matches by reference, so an asset reuses its ID only when the content manager
            // returns the same instance; e.g. first texture gets ID 1, second ID 2, reloading the
            // first gives 1 again.
            int index = textures.FindIndex(x => x == loadContentOperation.LoadedContent);
            if (index == -1)
            {
                index = textures.Count;
                textures.Add(loadContentOperation.LoadedContent);
            }

            var ttdat = new TaggedTexture2D() { Texture = loadContentOperation.LoadedContent, ID = (ushort)(index + 1) };
            return ttdat;
        }

        public void PerformGenericOperation(GenericOpDelegate d, bool block)
        {
            GenericOperation genericOperation = new GenericOperation(d);
            Perform(genericOperation, block);
        }

        public void LoadAll()
        {
            if (Thread.CurrentThread != mainThread)
            {
                throw new Exception("Only the main thread is allowed to call LoadAll()!");
            }

            // Holding the lock while executing makes other threads that queue work wait until this
            // pass ends.
            lock (operations)
            {
                //Execute operations (this loads content)
                foreach (var operation in operations)
                {
                    operation.Execute();
                }

                operations.Clear();

                // Every queued operation has run by now, so all blocked callers can read their
                // results.
                UnblockAll();
            }
        }

        /// <summary>
        /// Stores the loaded asset in LoadedContent once Execute runs; it stays null before that.
        /// </summary>
        private class LoadContentOperation<T> : Operation where T : class
        {
            public T LoadedContent { get; set; }
            private string assetName;
            private ContentManager contentManager;

            public LoadContentOperation(ContentManager contentManager, string assetName)
            {
                this.contentManager = contentManager;
                this.assetName = assetName;
            }

            public void Execute()
            {
                LoadedContent = contentManager.Load<T>(assetName);
            }
        }

        private class GenericOperation : Operation
        {
            GenericOpDelegate d;

            public GenericOperation(GenericOpDelegate d)
            {
                this.d = d;
            }

            public void Execute()
            {
                d();
            }
        }

        /// <summary>
        /// Common shape for queued work; implementations run on the main thread.
        /// </summary>
        private interface Operation
        {
            void Execute();
        }
    }
}
