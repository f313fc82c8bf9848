using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class FileUtils : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//creat file
	public static void SaveFile(string path,string name,string info)
	{
		//文件流信息
		StreamWriter sw;
		// Path and name are joined with "//".
		FileInfo file = new FileInfo (path + "//" + name);
		// Any existing file is deleted and rewritten, so earlier content is replaced.
		if (!file.Exists)
		{
			//如果此文件不存在则创建
			sw = file.CreateText();
		}
		else
		{
			//如果此文件存在则打开
			file.Delete();
			sw = file.CreateText();
		}
		//以行的形式写入信息
		sw.WriteLine (info);
		//关闭流
		sw.Close();
		//销毁流
		sw.Dispose();
	}



	/// <summary>
	/// 读取文件
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="name">Name.</param>
	public static string LoadFile(string path,string name)
	{
		string resultStr = string.Empty;
		//使用流的形式读取
		FileInfo file=new FileInfo(path +"//"+ name);
		
		// Returns null for a missing or unopenable file, but an empty string for an empty file.
		if (!file.Exists) {
			return null;
		}else {
			StreamReader sr=null;
			try{
				sr = File.OpenText (path + "//" + name);	
			}catch(Exception){
				return null;
			}
			string line;
			ArrayList arrlist = new ArrayList();
			while ((line = sr.ReadLine()) != null)
			{
				arrlist.Add(line);
			}
			//关闭流
			sr.Close();
			//销毁流
			sr.Dispose();
			//将数组中的信息一行一行的读取出来
			foreach(string data in arrlist)
			{
				// Lines are joined with no separators, so line breaks are lost.
				resultStr += data;
			}
			return resultStr;
		}
	}
}
