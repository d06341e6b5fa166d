/*
 * Downloads a batch of URLs in rounds and reports the outcome through callbacks. HttpDownloader
 * validates a DownloadConfig and hands it to the app's task manager as a DownloadBunchTask. That
 * task starts up to maxConcurrent single downloads, waits on each one, and requeues any failures
 * while they still have retries. It then delivers the byte arrays in the same order as the URLs,
 * or calls the fail callback as soon as one URL runs out of retries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Network
{
    /// <summary>
    /// Caller-filled description of a batch; all three callbacks are required by CheckCfg.
    /// </summary>
    public class DownloadConfig
    {
        public delegate void OnDownloadSucceed(DownloadConfig cfg, List<byte[]> results);
        public delegate void OnDownloadFailed(DownloadConfig cfg);
        public delegate void OnDownloadProgress(string url, ulong curSize);

        public OnDownloadSucceed successCallback;
        public OnDownloadFailed failCallback;
        public OnDownloadProgress progressCallback;

        public List<string> taskUrls = new List<string>();

        /// <summary>
        /// Caps how many downloads are started in one round.
        /// </summary>
        public int maxConcurrent = 2;
        /// <summary>
        /// Extra attempts per URL after its first failure, so 3 allows up to 4 attempts.
        /// </summary>
        public int retryTimes = 3;
    }

    public class HttpDownloader
    {
        public HttpDownloader()
        {
        }

        /// <summary>
        /// An invalid config is dropped silently, and none of its callbacks run.
        /// </summary>
        public void Download(DownloadConfig cfg)
        {
            if (!CheckCfg(cfg))
            {
                return;
            }

            App.TaskMgr.Exec(new DownloadBunchTask(cfg));
        }

        /// <summary>
        /// Rejects an empty URL list, negative retries, a concurrency below 1, and any null
        /// callback.
        /// </summary>
        public bool CheckCfg(DownloadConfig cfg)
        {
            if (cfg.taskUrls.Count <= 0
                || cfg.retryTimes < 0
                || cfg.maxConcurrent <= 0
                || cfg.successCallback == null
                || cfg.failCallback == null
                || cfg.progressCallback == null)
            {
                return false;
            }
            return true;
        }
    }

    class DownloadBunchTask : Task
    {
        /// <summary>
        /// Per-URL state; urlIndex keeps the URL's original position so results can be reordered
        /// after retries shuffle the queue.
        /// </summary>
        private class DownloadTracker
        {
            public int urlIndex;
            public string url;
            public int retryLeft;
            public HttpDownloadTask singleTask;
            public byte[] result;
        }

        private DownloadConfig cfg;
        private int[] retryTimes;

        public DownloadBunchTask(DownloadConfig cfg)
        {
            this.cfg = cfg;
        }

        /// <summary>
        /// Works in rounds until the waiting queue is empty. Each round starts tasks from the front
        /// of the queue, waits on them in turn, and then inspects exactly those trackers. For
        /// example, 5 URLs with maxConcurrent 2 run rounds of 2, 2 and 1 if nothing fails.
        /// </summary>
        public override IEnumerator Exec()
        {
            int taskCount = cfg.taskUrls.Count;
            var taskWaitingQueue = new Queue<DownloadTracker>();
            var taskFinishedQueue = new Queue<DownloadTracker>();
            for (int i = 0; i < taskCount; ++i)
            {
                DownloadTracker t = new DownloadTracker();
                t.urlIndex = i;
                t.url = cfg.taskUrls[i];
                t.retryLeft = cfg.retryTimes;
                taskWaitingQueue.Enqueue(t);
            }

            while (taskWaitingQueue.Count > 0)
            {
                var taskExecutingQueue = new Queue<AdjointTask>();
                // Round size; with 3 waiting and maxConcurrent 2 this is 2.
                int concurrent = Mathf.Min(cfg.maxConcurrent, taskWaitingQueue.Count);
                var waitingQueueEnumerator = taskWaitingQueue.GetEnumerator();
                while (concurrent > 0 && waitingQueueEnumerator.MoveNext())
                {
                    DownloadTracker t = waitingQueueEnumerator.Current;
                    t.singleTask = null;
                    t.singleTask = new HttpWebDownloadTask(t.url);
                    // Pairs each download with an action that reports that URL's bytes downloaded
                    // to progressCallback.
                    taskExecutingQueue.Enqueue(new AdjointTask(t.singleTask.Exec(),
                        () => { cfg.progressCallback(t.url, t.singleTask.BytesDownloaded); }));
                    concurrent--;
                }

                // The round's tasks are yielded one after another, so the round ends only when all
                // of them have finished.
                while (taskExecutingQueue.Count > 0)
                {
                    AdjointTask t = taskExecutingQueue.Dequeue();
                    yield return t.Exec();
                }

                // The queue was not modified while the round ran, so this recomputes the same
                // count, and the trackers dequeued below are the ones started above.
                concurrent = Mathf.Min(cfg.maxConcurrent, taskWaitingQueue.Count);
                while (concurrent > 0)
                {
                    DownloadTracker t = taskWaitingQueue.Dequeue();
                    HttpDownloadTask.DownloadStatus uTaskStatus = t.singleTask.State;
                    if (uTaskStatus == HttpDownloadTask.DownloadStatus.Done)
                    {
                        t.result = t.singleTask.GetContent();
                        t.singleTask.Dispose();
                        t.singleTask = null;
                        taskFinishedQueue.Enqueue(t);
                    }
                    else if (uTaskStatus == HttpDownloadTask.DownloadStatus.Error)
                    {
                        // When a URL has no retries left, the whole batch fails. The failed task
                        // and any remaining trackers' tasks are disposed, failCallback runs, and
                        // the coroutine ends without calling successCallback.
                        if (t.retryLeft <= 0)
                        {
                            t.singleTask.Dispose();
                            while (taskWaitingQueue.Count > 0)
                            {
                                DownloadTracker lt = taskWaitingQueue.Dequeue();
                                if (lt.singleTask != null)
                                {
                                    lt.singleTask.Dispose();
                                }
                            }
                            cfg.failCallback(cfg);
                            yield break;
                        }
                        t.retryLeft--;
                        t.singleTask = null;
                        // A retried URL goes to the back of the queue, so it runs after URLs that
                        // have not yet been tried.
                        taskWaitingQueue.Enqueue(t);
                    }
                    else
                    {
                        // Any state other than Done or Error after the round, such as Cancelled,
                        // throws.
                        throw new NotSupportedException();
                    }
                    concurrent--;
                }
            }

            // The list is pre-sized with nulls and then filled by urlIndex, so results[i] matches
            // taskUrls[i].
            List<byte[]> results = new List<byte[]>();
            for (int i = 0; i < taskCount; ++i)
            {
                results.Add(null);
            }
            while (taskFinishedQueue.Count > 0)
            {
                DownloadTracker t = taskFinishedQueue.Dequeue();
                results[t.urlIndex] = t.result;
            }
            cfg.successCallback(cfg, results);
        }
    }
}
