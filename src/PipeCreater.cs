using UnityEngine;

public class PipeCreater : MonoBehaviour {

    public static GameObject pipeBase;
    static GameObject[] pipes;
    static GameObject lastPipe;
    public static int lenght;

    
    // rebuild and duplicate 
    public static void ModelPipe()
    {
        pipeBase = GameObject.Find("Pipe Base");
        CreateNextPart(pipeBase, 1);
    }
    //Locate pipe part in tree
    static void CreateNextPart(GameObject g, int i)
    {
        // The recursion ends when i reaches lenght.
        if (i < lenght)
        {
            Vector3 newVector = Vector3.up * i;
            //Variable = copied part of pipe 
            lastPipe = Instantiate(g, newVector, Quaternion.identity);
            // Parent last part for local space ( move the parent and all children move )
            lastPipe.transform.SetParent(GameObject.Find("Pipe Base").transform);
            lastPipe.transform.localRotation = Quaternion.identity;
            lastPipe.name = "pipe_part " + i;
            //repeat the process above for however lone the pipe part inputed lenght = (MODEL FOR PIPE)
            CreateNextPart(lastPipe, i + 1);
        }
        else
        {
            // The base is renamed once the pipe is complete.
            GameObject.Find("Pipe Base").name = "pipe";
        }
    }
}
