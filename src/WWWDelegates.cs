/*
 * Callback signatures for failure statistics, a post/response string pair, and a downloaded
 * texture.
 */
using UnityEngine;

public delegate void WWWOnFailStatistics(string statistics);

public delegate void WWWOnPacket(string postString, string responseString);

public delegate void WWWOnTexture(string imageName, Texture2D downloadTexture);
