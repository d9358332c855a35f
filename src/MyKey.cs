/*
 * Tracks 30 keyboard keys as held, just-pressed and just-released flags, updated once per tick
 * from a DirectInput KeyboardState. Each update rebuilds the held flags from scratch, derives the
 * edges by comparing them with the previous tick's flags, and then stores the current flags as the
 * previous ones. Callers pass the public key* indices to get, getOn and getOff, which only read
 * the arrays, so an edge stays true until the next update.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;

namespace ActGame{
class MyKey{

  const int keysize = 30;
  /// <summary>
  /// Parallel arrays indexed by slot, each holding 0 or 1.
  /// </summary>
  int[] key = new int[keysize];
  int[] onKey = new int[keysize];
  int[] ofKey = new int[keysize];
  int[] pvKey = new int[keysize];

  /// <summary>
  /// Slot indices into the arrays. They must stay distinct and below keysize, because update writes
  /// through them and the getters read through them.
  /// </summary>
  public int keyUp = 0;
  public int keyDn = 1;
  public int keyLt = 2;
  public int keyRt = 3;

  public int keyC  = 4;
  public int keyX  = 5;
  public int keyZ  = 6;
  public int keyV  = 7;
  public int keyB  = 8;
  public int keyN  = 9;
  public int keyM  = 10;
  public int keyA  = 11;
  public int keyS  = 12;
  public int keyD  = 13;
  public int keyF  = 14;
  public int keyG  = 15;
  public int keyH  = 16;
  public int keyJ  = 17;
  public int keyK  = 18;
  public int keyL  = 19;
  public int keyQ  = 20;
  public int keyW  = 21;
  public int keyE  = 22;
  public int keyR  = 23;
  public int keyT  = 24;
  public int keyY  = 25;
  public int keyU  = 26;
  public int keyI  = 27;
  public int keyO  = 28;
  public int keyP  = 29;

  /// <summary>
  /// After init every previous flag is 0, so a key already held at the first update reads as just
  /// pressed.
  /// </summary>
  public void init(){
    for(int i = 0; i < keysize; i++){
      key[i] = 0;
      onKey[i] = 0;
      ofKey[i] = 0;
      pvKey[i] = 0;
    }
  }

  public void update(KeyboardState aKeySt){
    // A fresh zeroed array, so any key not seen pressed this tick reads as released.
    int[] tmpKey = new int[keysize];
    for(int i = 0; i < keysize; i++){
      tmpKey[i] = 0;
    }

    if(aKeySt[Key.UpArrow   ]){tmpKey[keyUp] = 1;}
    if(aKeySt[Key.DownArrow ]){tmpKey[keyDn] = 1;}
    if(aKeySt[Key.LeftArrow ]){tmpKey[keyLt] = 1;}
    if(aKeySt[Key.RightArrow]){tmpKey[keyRt] = 1;}

    if(aKeySt[Key.C]){tmpKey[keyC] = 1;}
    if(aKeySt[Key.X]){tmpKey[keyX] = 1;}
    if(aKeySt[Key.Z]){tmpKey[keyZ] = 1;}
    if(aKeySt[Key.V]){tmpKey[keyV] = 1;}
    if(aKeySt[Key.B]){tmpKey[keyB] = 1;}
    if(aKeySt[Key.N]){tmpKey[keyN] = 1;}
    if(aKeySt[Key.M]){tmpKey[keyM] = 1;}

    if(aKeySt[Key.A]){tmpKey[keyA] = 1;}
    if(aKeySt[Key.S]){tmpKey[keyS] = 1;}
    if(aKeySt[Key.D]){tmpKey[keyD] = 1;}
    if(aKeySt[Key.F]){tmpKey[keyF] = 1;}
    if(aKeySt[Key.G]){tmpKey[keyG] = 1;}
    if(aKeySt[Key.H]){tmpKey[keyH] = 1;}
    if(aKeySt[Key.J]){tmpKey[keyJ] = 1;}
    if(aKeySt[Key.K]){tmpKey[keyK] = 1;}
    if(aKeySt[Key.L]){tmpKey[keyL] = 1;}

    if(aKeySt[Key.Q]){tmpKey[keyQ] = 1;}
    if(aKeySt[Key.W]){tmpKey[keyW] = 1;}
    if(aKeySt[Key.E]){tmpKey[keyE] = 1;}
    if(aKeySt[Key.R]){tmpKey[keyR] = 1;}
    if(aKeySt[Key.T]){tmpKey[keyT] = 1;}
    if(aKeySt[Key.Y]){tmpKey[keyY] = 1;}
    if(aKeySt[Key.U]){tmpKey[keyU] = 1;}
    if(aKeySt[Key.I]){tmpKey[keyI] = 1;}
    if(aKeySt[Key.O]){tmpKey[keyO] = 1;}
    if(aKeySt[Key.P]){tmpKey[keyP] = 1;}

    for(int i = 0; i < keysize; i++){
      key[i] = tmpKey[i];
      // With 0/1 values, ~0 is -1 and ~1 is -2, so key & ~pv is 1 only for current 1, previous 0;
      // e.g. 1 & -2 = 0 for a key still held.
      onKey[i] = (key[i]&(~pvKey[i]));
      // Likewise 1 only when the key was down last tick and is up now.
      ofKey[i] = ((~key[i])&pvKey[i]);
      // Must come after both edge calculations, which read the old previous value.
      pvKey[i] = key[i];
    }
  }
      
  /// <summary>
  /// An index outside 0..29 throws IndexOutOfRangeException from the array access.
  /// </summary>
  public bool get(int aIndex){
    if(key[aIndex] == 1){
      return true;
    }
    return false;
  }
  public bool getOn(int aIndex){
    if(onKey[aIndex] == 1){
      return true;
    }
    return false;
  }
  public bool getOff(int aIndex){
    if(ofKey[aIndex] == 1){
      return true;
    }
    return false;
  }
}}
