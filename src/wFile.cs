/*
 * Writes the world positions of the children of up to three assigned objects to text files on
 * Start, one file per object, in the fixed folder fPath. Each object's children become a
 * brace-wrapped list of float-literal triples. The processSegment variants build the same format;
 * they differ only in which child indices they keep.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class wFile : MonoBehaviour
{
    public GameObject daquan;
    public GameObject neiquan;
    public GameObject waiquan;

	private string fPath = @"e:\sdPath\";

	/// <summary>
	/// A child at (1.5, 0, -2) adds the line "{1.5f, 0f, -2f},"; each line keeps its trailing
	/// comma, and with no children the output is just "{" and "\n}".
	/// </summary>
	private StringBuilder processSegment(Transform trans) 
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("{");

		for (int i = 0; i < trans.childCount; ++i ) 
		{
			Transform point = trans.GetChild(i).transform;
			builder.Append("\n{");
			builder.Append(point.position.x);
			builder.Append("f, ");
			builder.Append(point.position.y);
			builder.Append("f, ");
			builder.Append(point.position.z);
			builder.Append("f},");
		}

		builder.Append("\n}");

		return builder;
	}

	private StringBuilder processSegment_2(Transform trans) 
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("{");

		for (int i = 0; i < trans.childCount; ++i ) 
		{
			// Keeps odd indices only: with 5 children, it writes children 1 and 3.
			if( i % 2 == 0)
			{
				continue;
			}

			Transform point = trans.GetChild(i).transform;
			builder.Append("\n{");
			builder.Append(point.position.x);
			builder.Append("f, ");
			builder.Append(point.position.y);
			builder.Append("f, ");
			builder.Append(point.position.z);
			builder.Append("f},");
		}

		builder.Append("\n}");

		return builder;
	}

	private StringBuilder processSegment_3(Transform trans) 
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("{");

		for (int i = 0; i < trans.childCount; ++i ) 
		{
			// Keeps indices 0, 3, 6 and so on, so the first child is always included when one
			// exists.
			if( i % 3 != 0)
			{
				continue;
			}

			Transform point = trans.GetChild(i).transform;
			builder.Append("\n{");
			builder.Append(point.position.x);
			builder.Append("f, ");
			builder.Append(point.position.y);
			builder.Append("f, ");
			builder.Append(point.position.z);
			builder.Append("f},");
		}

		builder.Append("\n}");

		return builder;
	}

	private StringBuilder processSegment_4(Transform trans) 
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("{");

		for (int i = 0; i < trans.childCount; ++i ) 
		{
			// Keeps indices 0, 4, 8 and so on.
			if( i % 4 != 0)
			{
				continue;
			}
			
			Transform point = trans.GetChild(i).transform;
			builder.Append("\n{");
			builder.Append(point.position.x);
			builder.Append("f, ");
			builder.Append(point.position.y);
			builder.Append("f, ");
			builder.Append(point.position.z);
			builder.Append("f},");
		}
		
		builder.Append("\n}");
		
		return builder;
	}

	private void writeFile(string fileName, StringBuilder sb) 
	{
		// FileMode.Create replaces any existing file, and the folder in the path must already
		// exist.
		FileStream fs = new FileStream(fileName,FileMode.Create);
		StreamWriter sw = new StreamWriter(fs);
		//开始写入
		sw.Write(sb);
		
		//关闭流
		sw.Close();
		fs.Close();
	}

    void Start()
    {
		// Each unassigned object is skipped, so its file is not written.
		if (daquan != null) 
		{
			StringBuilder builder = processSegment(daquan.transform);

			writeFile(fPath + "daquan.txt", builder);
		}

		if (neiquan != null) 
		{
			StringBuilder builder = processSegment(neiquan.transform);
			
			writeFile(fPath + "neiquan.txt", builder);
		}

		if (waiquan != null) 
		{
			StringBuilder builder = processSegment(waiquan.transform);
			
			writeFile(fPath + "waiquan.txt", builder);
		}
    }
}
