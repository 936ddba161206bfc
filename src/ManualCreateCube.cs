/*
 * Writes a cube of side 2, centred on the origin, as a Wavefront OBJ text file when the scene
 * starts. The file holds one group line, eight vertex lines and twelve triangular faces. The text
 * is built in memory and written once.
 */
using System.IO;
using UnityEngine;

public class ManualCreateCube : MonoBehaviour
{
    private float speed;

    void Start()
    {
        string objText = "g MyBox \n";
        var codea = new Vector3(1.000000f, -1.000000f, -1.000000f);
        var codeb = new Vector3(1.000000f, -1.000000f, 1.000000f);
        var codec = new Vector3(-1.000000f, -1.000000f, 1.000000f);
        var coded = new Vector3(-1.000000f, -1.000000f, -1.000000f);
        var codee = new Vector3(1.000000f, 1.000000f, -1.000000f);
        var codef = new Vector3(1.000000f, 1.000000f, 1.000000f);
        var codeg = new Vector3(-1.000000f, 1.000000f, 1.000000f);
        var codeh = new Vector3(-1.000000f, 1.000000f, -1.000000f);


        var vertices = new Vector3[]
        {
            codea, codeb, codec, coded, codee, codef, codeg,
            codeh
        };

        // OBJ indices are 1-based and follow the order of vertices. For example, 1 is codea and 8 is
        // codeh. Two triangles make each cube side.
        var faces = new Vector3[]
        {
            new Vector3(1, 2, 3), new Vector3(1, 4, 3), new Vector3(2, 6, 7), new Vector3(2, 3, 7),
            new Vector3(1, 5, 8), new Vector3(1, 4, 8), new Vector3(5, 6, 7), new Vector3(5, 8, 7),
            new Vector3(4, 8, 7), new Vector3(4, 3, 7), new Vector3(1, 5, 6), new Vector3(1, 2, 6)
        };

        // 8 is the length of vertices.
        for (int i = 0; i < 8; i++)
        {
            // string.Format uses the current culture, but each coordinate here is a whole number,
            // so it prints as 1 or -1.
            objText += string.Format("v {0} {1} {2}\n", vertices[i].x, vertices[i].y, vertices[i].z);
        }

        for (int i = 0; i < faces.Length; i++)
        {
            // Vertex indices alone, e.g. "f 1 2 3": the file has no texture or normal lines.
            objText += string.Format("f {0} {1} {2}\n", faces[i].x, faces[i].y, faces[i].z);
        }

        // The path is relative, so it resolves against the process working directory, and an
        // existing file is overwritten. WriteLine adds one more newline after the last face line.
        using (StreamWriter outputFile = new StreamWriter("AAA_MYBOX.obj"))
        {
            outputFile.WriteLine(objText);
        }
    }

    private enum tett
    {
        A = 1,
        B = 2,
        C = 3,
        D = 4,
        A1 = 5,
        B1 = 6,
        C1 = 7,
        D1 = 8,
    }
}
