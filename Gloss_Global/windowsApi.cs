/*
 * Wraps the kernel32 INI functions for single keys. GetSysInitFile returns the stored text
 * trimmed. When the read yields no characters, it instead returns the caller's default trimmed and
 * writes that default into the file, so a missing key is filled in on first read. WriteSysInitFile
 * writes unconditionally and returns the trimmed value.
 */
using System.Runtime.InteropServices;  //与底层操作相关的名称空间  
using System.Text;  
  
namespace Gloss_Global  
{  
    //设置读取ini文件类与方法
    public  class windowsApi  
    {  
        //声明ini文件的读操作函数 GetPrivateProfileString()  
        [DllImport("kernel32")]  
          
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, 
            int size, string filePath);  
        [DllImport("kernel32")]  
          
        //声明ini文件的写操作函数 WritePrivateProfileString()  
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);  
        
        public string GetSysInitFile(string section, string key, StringBuilder retval, int size, string val,string filePath)  
        {
            // size must not exceed retval's capacity; a longer stored value is cut to size - 1
            // characters.
            int i= GetPrivateProfileString(section, key, "", retval, size, filePath);  
            string s;  
            // The native default is empty, so a key that is present but empty also returns 0 and
            // is overwritten with val.
            if (i == 0)  
            {  
                s= val.Trim();  
                WritePrivateProfileString(section, key, val, filePath);  
            }  
            else  
            {  
                s = retval.ToString().Trim();
            }
            return s;  
  
        }  

        public string WriteSysInitFile(string section, string key, string val, string filePath)  
        {  
            WritePrivateProfileString(section, key, val, filePath);  
            return val.Trim();
        }  
    }  
  
}  
