/*
 * Holds the tables GamePlay reads for a level, indexed by level number minus one. levelTimer and
 * levelCoinTarget are also indexed by car number minus one. The twenty-entry arrays must stay
 * aligned, so that vehicle type, task text, marker path and props for the same level share one
 * index.
 */
using UnityEngine;

public class LEVELManagement : MonoBehaviour 
{
    /// <summary>
    /// Local offsets for the guidance arrow; GamePlay.arrowDistance reads index 0 or 1.
    /// </summary>
    public Vector3[][] arrowDistance = new Vector3[][] {
       new Vector3[] { new Vector3(0, 1.7f, -.6f) },  new Vector3[] { new Vector3(0, 1.62f, -.6f) }
    };


    /// <summary>
    /// Maps each level number to a data row; here each level maps to itself.
    /// </summary>
    public int[] levelToLoad = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
    /// <summary>
    /// Selects the Players prefab and camera preference, cycling through 0, 1 and 2.
    /// </summary>
    public int[] vehicleType = new int[] { 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1 };

     /// <summary>
     /// The first string of each row is shown on the loading panel.
     /// </summary>
     public string[][] levelTask = { 

          new string[]{"You will drive crane in this level and you have to clean all stones"}, 
          new string[]{"Drive Truck and put Cement to build road"},

          new string[]{"Drive Road Roller and Make Road sommoth"},

        	new string[]{"Drive Crane and clean all tress" }, 
  			new string[]{"Drive Truck and put Cement to build road"},
	      new string[]{"Drive Road Roller and Make Road sommoth"},

        	new string[]{"Drive Crane and clean all stones" }, 
  			new string[]{"Drive Truck and put Cement to build road"},
	      new string[]{"Drive Road Roller and Make Road sommoth"},

        	new string[]{"Drive Crane and clean all tress" }, 
  			new string[]{"Drive Truck and put Cement to build road"},
	      new string[]{"Drive Road Roller and Make Road sommoth"},

          new string[]{"Drive Crane and clean all tress and stones" }, 
  			new string[]{"Drive Truck and put Cement to build road"},
	      new string[]{"Drive Road Roller and Make Road sommoth"},

          new string[]{"Drive Crane and clean all Pillars and stones" }, 
  			new string[]{"Drive Truck and put Cement to build road"},
	      new string[]{"Drive Road Roller and Make Road sommoth"},

		  new string[]{"Task_1"}, 
		    new string[]{"Task_1"}, 
	};


    /// <summary>
    /// Each pair holds _EnemyPosition child indices: the first is the player's start marker and the
    /// second is the single parking area marker.
    /// </summary>
    public int[][] levelPath = new int[][] { 
        
  
         new int[] { 2, 1 }, new int[] { 0, 1 }, new int[] { 3, 1 }, 
      

          new int[] { 4, 5 }, new int[] { 0, 5 }, new int[] { 6, 5 },
      

          new int[] { 8 , 7  }, new int[] { 8, 7 }, new int[] { 8 , 7 }, 


          new int[] { 11, 12 }, new int[] { 9, 12 }, new int[] { 10, 12 },
 


          new int[] { 14, 15 }, new int[] { 0, 15 }, new int[] { 10, 15 }, 


        new int[] { 17, 16 }, new int[] { 14, 16 }, new int[] { 11, 16 }, 



        new int[] { 0, 8 }, new int[] { 9, 2 },

    };
    /// <summary>
    /// Selects which levelProps prefab is spawned for each level.
    /// </summary>
    public int[][] propsPosition = new int[][] { 

         new int[]{ 0 },
      
          new int[]{ 1 },
          new int[]{ 2 },

       
          new int[]{ 3 },
          new int[]{ 4 },
          new int[]{ 5 },

      
          new int[]{ 6 },
          new int[]{ 7 },
          new int[]{ 8 },



          new int[]{ 9 },
          new int[]{ 10 },
          new int[]{ 11},

      
          new int[]{ 12 }, 
          new int[]{ 13 }, 
          new int[]{ 14 }, 


          new int[]{ 15 },
          new int[]{ 16 },
          new int[]{ 17 }, 



          new int[]{ 18 },
          new int[]{ 19 },
    

    };

    /// <summary>
    /// One row per car, with twenty values per row.
    /// </summary>
    public int[][] levelCoinTarget = new int[][] {
     new int[]{15, 24, 35, 28, 44, 34, 35, 25, 27, 23, 25, 42, 32, 42, 62, 65, 34, 71, 46, 95},
     new int[]{15, 24, 35, 28, 44, 34, 35, 25, 27, 23, 25, 42, 32, 42, 62, 65, 34, 71, 46, 95}
    };
    /// <summary>
    /// Seconds per level, before GamePlay adds 50. Row 0 ends with two zeros, so car 1 gets 50
    /// seconds on levels 19 and 20.
    /// </summary>
    public int[][] levelTimer = new int[][] {
    new int[]{17,45,20,135,60,60,120,105,85,330,110,130,300,160,95,440,100,162,0,0},
    new int[]{35,40,45,45,65,70,50,80,70,80,90,125,100,100,100,155,100,150,145,170}

  };

}
