/*
 * Static helpers wrap System.IO to check for, create and remove files and directories, and to read
 * or write whole files as text, lines or bytes. Every write method first creates a missing file
 * through CreateFile and then lets the File write or append call replace or extend its content.
 * The readers return null instead of throwing when the file is absent. No state is kept between
 * calls, and File.Create does not build a missing parent folder, so CreateDirectory must run first
 * for a new path.
 */
using System.IO;
using System.Text;
using UnityEngine;
public class FileHelper {

    /// <summary>
    /// 目录是否存在
    /// </summary>
    /// <param name="directoryPath">目录路径</param>
    public static bool isDirectoryExists(string directoryPath) {
        return Directory.Exists (directoryPath);
    }

    /// <summary>
    /// 文件是否存在
    /// </summary>
    /// <param name="filePath">文件路径</param>
    public static bool isFileExists(string filePath) {
        return File.Exists (filePath);
    }

    /// <summary>
    /// 创建目录文件夹
    /// </summary>
    /// <param name="directoryPath">目录路径</param>
    public static void CreateDirectory(string directoryPath) {
        // Directory.CreateDirectory also creates any missing intermediate folders along the path.
        if (!isDirectoryExists (directoryPath)) {
            Directory.CreateDirectory(directoryPath);
        }
    }

    /// <summary>
    /// 创建文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    public static void CreateFile(string filePath, bool bRecreate = false) {
        try {
            // With bRecreate true, an existing file is deleted and replaced by an empty one. With
            // false, an existing file is left as it is and only a missing file is created.
            if (bRecreate) {
                if (isFileExists (filePath))
                    File.Delete(filePath);
                
                // File.Create returns an open FileStream. Closing it at once releases the handle,
                // so the later File write calls on the same path can open it.
                FileStream stream = File.Create(filePath);
                stream.Close();
            } else {
                if (!isFileExists (filePath)) {
                    FileStream stream = File.Create(filePath);
                    stream.Close ();
                }
            }
            
        } catch (IOException e) {
            // Only IOException is caught here; other exceptions, such as
            // UnauthorizedAccessException, propagate without passing through this handler.
            throw e;
        }
    }

    /// <summary>
    /// 写文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="data">数据</param>
    public static void WriteStream(string filePath, string data) {
        if (!isFileExists (filePath)) {
            CreateFile (filePath);
        }
        // WriteAllText replaces the whole content with data, written as UTF-8 when no encoding is
        // given.
        File.WriteAllText (filePath, data);
    }

    /// <summary>
    /// 写文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="data">数据</param>
    public static void WriteStream(string filePath, string data, Encoding encoding) {
        if (!isFileExists (filePath)) {
            CreateFile (filePath);
        }
        File.WriteAllText (filePath, data, encoding);
    }

    /// <summary>
    /// 写文件，第三个参数表示是否追加到文件，
    /// 如果不追加，则每次写入都是覆盖之前的，
    /// </summary>
    public static void WriteStream(string filePath, string line, bool appended)
    {
        if (!isFileExists(filePath))
        {
            CreateFile(filePath);
        }
        // With appended true, the text goes after the existing content without an added newline,
        // so callers supply their own line breaks; with false the content is replaced.
        if (appended)
        {
            File.AppendAllText(filePath, line);
        }
        else
        {
            File.WriteAllText(filePath, line);
        }
    }

    /// <summary>
    /// 写文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="lines">数据</param>
    public static void WriteStreamLines(string filePath, string[] lines) {
        if (!isFileExists (filePath)) {
            CreateFile (filePath);
        }
        // Each array element is written followed by a line terminator, and the previous content is
        // replaced.
        File.WriteAllLines (filePath, lines);
    }

    /// <summary>
    /// 读文件
    /// </summary>
    /// <returns>The stream.</returns>
    /// <param name="filePath">文件路径</param>
    public static string ReadStream(string filePath) {
        if (!isFileExists (filePath)) {
            // A missing file yields null rather than an exception, so callers must check the
            // result before using it.
            return null;
        }
        // Encoding.Default is the runtime's default encoding, while the writers without an
        // encoding argument use UTF-8. The two agree only where that default is UTF-8 or the file
        // starts with a byte order mark.
        return File.ReadAllText (filePath, Encoding.Default);
    }

    /// <summary>
    /// 读文件
    /// </summary>
    /// <returns>The lines stream.</returns>
    /// <param name="filePath">文件路径</param>
    public static string[] ReadLinesStream(string filePath) {
        if (!isFileExists (filePath)) {
            return null;
        }
        return File.ReadAllLines (filePath, Encoding.Default);
    }
    /// <summary>
    /// 写文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="bytes">字节流</param>
    public static void WriteBytes(string filePath, byte[] bytes) {
        if (!isFileExists (filePath)) {
            CreateFile (filePath);
        }
        File.WriteAllBytes (filePath, bytes);
    }

    /// <summary>
    /// 读文件
    /// </summary>
    /// <returns>The bytes.</returns>
    /// <param name="filePath">文件路径</param>
    public static byte[] ReadBytes(string filePath) {
        if (!isFileExists (filePath)) {
            return null;
        }
        return File.ReadAllBytes (filePath);
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    public static void RemoveFile(string filePath) {
        if (!isFileExists(filePath)) {
            return;
        }
        File.Delete (filePath);
    }

    /// <summary>
    /// 删除目录
    /// </summary>
    /// <param name="directory">目录路径</param>
    public static void RemoveDirectory(string directory) {
        if (!isDirectoryExists(directory)) {
            return;
        }
        // Without the recursive flag, Directory.Delete removes only an empty directory and throws
        // IOException if it still holds entries.
        Directory.Delete (directory);
    }

    /// <summary>
    /// 清空文本内容
    /// </summary>
    /// <param name="filePath">文件路径</param>
    public static void Clear(string filePath) {
        if (!isFileExists(filePath)) {
            return;
        }
        // Truncates the file to zero length but keeps it, unlike RemoveFile. A missing file stays
        // missing.
        File.WriteAllText (filePath, string.Empty);
    }
}
