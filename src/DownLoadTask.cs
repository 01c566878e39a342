/*
 * Downloads one URL to a file on a worker thread, with resume support. InitLoadTask stores the
 * paths and callbacks and creates the folders. Start then checks the store folder and, if the file
 * is missing, runs DownFile through Loom.RunAsync. DownFile appends to a partial file in the
 * temporary folder, asking for the remaining bytes with an HTTP Range request, and moves it to the
 * store folder when the count reaches the total size. Progress and status reach the main thread
 * through Loom.QueueOnMainThread, and Pause stops the worker by clearing _statu between reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;

public class DownLoadTask
{
    private string _downLoadUrl;

    private string _storePath;

    private string _fileName;

    private long _downLoadByte;

    private string _temporarypath;

    private Action<long, long> _processCallback;
    private Action<DownloadStatu> _statuCallBack;
    /// <summary>
    /// Prevents a second worker from starting while one is running; DownFile sets it and clears it
    /// when it stops or finishes.
    /// </summary>
    private bool _isLoading = false;
    /// <summary>
    /// A positive saved size lets DownFile skip the HEAD request.
    /// </summary>
    long _totalSize = 0;
    /// <summary>
    /// Read by the worker between chunks; false makes it close the streams and return.
    /// </summary>
    bool _statu = true;

    /// <summary>
    /// Last known status; the manager's Update reads it to decide whether to start the next task.
    /// </summary>
    public DownloadStatu _DStatu = DownloadStatu.Wating;

    public DownLoadTask()
    {

    }
    public void InitLoadTask(string url, string storePath, string temporarypath, string fileName, Action<long, long> callBack, Action<DownloadStatu> status, long totalSize = 0)
    {
        _downLoadUrl = url;
        _storePath = storePath;
        _fileName = fileName;
        _processCallback = callBack;
        _temporarypath = temporarypath;
        _statuCallBack = status;
        _totalSize = totalSize;
        CheckFolder(storePath);
        CheckFolder(temporarypath);
        Loom loom = Loom.Current;
        Debug.Log("999999999999999" + _downLoadUrl);
    }
    /// <summary>
    /// Re-arms the run flag before CheckFile, because a previous Pause left it false.
    /// </summary>
    public void Start()
    {
        _statu = true;
        CheckFile(_storePath + "/" + _fileName);
    }
    /// <summary>
    /// Invokes the status callback directly on the calling thread, unlike InvokeStatus, which
    /// queues it.
    /// </summary>
    public void Pause()
    {
        _statu = false;
        _statuCallBack(DownloadStatu.Stop);
        _DStatu=DownloadStatu.Stop;
    }
    public void Waiting()
    {
        _statuCallBack(DownloadStatu.Wating);
        _DStatu = DownloadStatu.Wating;
    }
    /// <summary>
    /// An existing store file counts as complete without any network access. Otherwise the status
    /// becomes Loading and a worker starts unless one is already running.
    /// </summary>
    public void CheckFile(string path)
    {
        if (File.Exists(path))
        {
            _statuCallBack(DownloadStatu.Complete);
            _DStatu = DownloadStatu.Complete;
            return;
        }
        else
        {
            _statuCallBack(DownloadStatu.Loading);
            _DStatu = DownloadStatu.Loading;
            if (_isLoading)
            {
                return;
            }

            Loom.RunAsync(DownFile);
        }
    }
    /// <summary>
    /// Notifies only when the status actually changes.
    /// </summary>
    void ChangeStatu(DownloadStatu statu)
    {
        if (_DStatu != statu)
        {
            _DStatu = statu;
            InvokeStatus(_DStatu);
        }
    }
    void MDebug(string txt)
    {
        // Logs on the main thread, and only when a status callback is set.
        if (_statuCallBack != null)
        {
            Loom.QueueOnMainThread(() => { Debug.Log(txt); });
            
        }
    }
    void DownFile()
    {
        _isLoading = true;
        // A saved size skips the HEAD request. A size that is not positive counts as an error.
        long totalSize = _totalSize > 0 ? _totalSize : GetHttpLength(_downLoadUrl);
        if (totalSize <= 0)
        {
            _statu = false;
            _isLoading = false;
            InvokeStatus(DownloadStatu.Error,"111111111111111"+ _downLoadUrl);
            return;
        }
        _totalSize = totalSize;
        string tempPath = _temporarypath + "/" + _fileName;
        _downLoadByte = 0;
        long length = 0;
        string storeFile = _storePath + "/" + _fileName;
        FileStream saveFileStream;
        // Resumes by opening the partial file and positioning at its end. For example, with 300 of
        // 1000 bytes saved, the request asks from byte 300 and the counter starts at 300.
        if (File.Exists(tempPath))
        {
            try
            {
                saveFileStream = File.OpenWrite(tempPath);
                length = saveFileStream.Length;
                saveFileStream.Seek(length, SeekOrigin.Current);
            }
            catch (Exception ex)
            {
                _statu = false;
                _isLoading = false;
                InvokeStatus(DownloadStatu.Error,"3333333" + ex.ToString()+tempPath);
                return;
            }
        }
        else
        {
            saveFileStream = new FileStream(tempPath, FileMode.Create);
            length = 0;
        }
        // A partial file that is already full is moved straight to the store folder without any
        // request.
        if (length == totalSize)
        {
            try
            {
                saveFileStream.Close();
                saveFileStream.Dispose();
                File.Move(tempPath, storeFile);
                InvokeStatus(DownloadStatu.Complete);
            }
            catch (Exception ex)
            {
                _statu = false;
                _isLoading = false;
                InvokeStatus(DownloadStatu.Error, "7777777777777" + ex.ToString() + tempPath);
                throw;
            }
            _isLoading = false;
            return;
        }
        HttpWebRequest request = WebRequest.Create(_downLoadUrl) as HttpWebRequest;
        try
        {
          
            if (length > 0)
            {
                request.AddRange((int)length);
                _downLoadByte = length;
            }
            WebResponse reponse = request.GetResponse();
            // A server that ignores the Range header (status other than 206) sends the whole file,
            // so the partial file is truncated and the count restarts at zero.
            if (length > 0 && ((HttpWebResponse)reponse).StatusCode != HttpStatusCode.PartialContent)
            {
                saveFileStream.SetLength(0);
                _downLoadByte = 0;
            }
            Stream stream = reponse.GetResponseStream();
            byte[] bytes = new byte[8192];
            int osize = 0;
            osize = stream.Read(bytes, 0, 8192);
            // Copies in 8 KB chunks, flushing each so the partial file survives a stop, and queues
            // progress after each chunk. The loop ends as soon as the count equals the total,
            // without waiting for the stream to close.
            while (osize > 0)
            {
                // Stopping here leaves the partial file in place for a later resume.
                if (_statu == false)
                {
                    saveFileStream.Close();
                    stream.Close();
                    reponse.Close();
                    request.Abort();
                    _isLoading = false;
                    return;
                }
                saveFileStream.Write(bytes, 0, osize);
                saveFileStream.Flush();
                _downLoadByte += osize;
                InvokeProcessCallback(totalSize, _downLoadByte);
                if(_downLoadByte==totalSize)
                {
                     osize=0;
                 }else
                {
                      osize = stream.Read(bytes, 0, 8192);
                 }
            }
           saveFileStream.Close();
           stream.Close();
           request.Abort();
           reponse.Close();
            // A stream that ends early reports an error and keeps the temporary file.
            if (totalSize != _downLoadByte)
            {
                _isLoading = false;
                InvokeStatus(DownloadStatu.Error, "incomplete " + _downLoadUrl);
                return;
            }
            // Complete is queued before the file moves to the store folder.
            _statu = false;
            InvokeStatus(DownloadStatu.Complete);
            MDebug("endLoadFile...............");
            if (File.Exists(tempPath))
            {
                try
                {
                    File.Move(tempPath, storeFile);
                }
                catch (Exception)
                {
                    _statu = false;
                    InvokeStatus(DownloadStatu.Error);
                    throw;
                }
            }
        }
        catch (Exception ex)
        {
            saveFileStream.Close();
            saveFileStream.Dispose();
            _statu = false;
            request.Abort();
            InvokeStatus(DownloadStatu.Error,"555555555"+ex.ToString());
        }
        _isLoading = false;
    }
    void InvokeProcessCallback(long total, long downLoad)
    {
        if (_processCallback != null)
        {
             Loom.QueueOnMainThread(()=> { _processCallback(total, downLoad); });
        }
    }
    /// <summary>
    /// Sets _DStatu immediately on the worker thread, while the callback and the log text run later
    /// on the main thread.
    /// </summary>
    void InvokeStatus(DownloadStatu statu,string index="")
    {
        _DStatu = statu;
        if (_statuCallBack != null)
        {
            Loom.QueueOnMainThread(() => { _statuCallBack(statu);Debug.Log(index); });
        }
    }

    /// <summary>
    /// Sends a HEAD request and takes ContentLength only on status 200. Any other status or any
    /// exception yields 0, which DownFile reports as an error.
    /// </summary>
    public long GetHttpLength(string url)
    {
        long length = 0;
        HttpWebResponse rsp = null;
        HttpWebRequest req = null;
        try
        {
            req = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
            req.UserAgent = @"Foo";
            req.Accept = @"*/*";
            req.Method = @"HEAD";
            rsp = (HttpWebResponse)req.GetResponse();
            if ((int)rsp.StatusCode == 200)
            {
                length = rsp.ContentLength;
            }           
            rsp.Close();
            req.Abort();         
            return length;
        }
        catch (Exception ex)
        {
            if (rsp != null)
            {
                req.Abort();
                rsp.Close();
            }

            MDebug(ex.ToString());
            return 0;
        }
    }
    void CheckFolder(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }
}
