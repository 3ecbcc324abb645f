/*
 * Keeps the player's progress as a row in a local SQLite file and copies it into three public
 * fields. Start keeps one instance across scenes and makes sure the table and its row exist.
 * NewCharacter and SaveCheckPoint overwrite the row, and LoadGame copies it into
 * currentCheckpoint, currentHP and currentCrystals for other scripts to read. Each method opens
 * and closes its own connection, so the calls don't depend on each other's connection state.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;

public class SimpleDB : MonoBehaviour
{
    /// <summary>
    /// A relative file path, so SQLite resolves it against the process's working directory.
    /// </summary>
    private string dbName = "URI=file:Progress.db";
    /// <summary>
    /// These are filled only by LoadGame and stay 0 until it has run.
    /// </summary>
    public int currentCheckpoint;
    public int currentHP;
    public int currentCrystals;

    private static SimpleDB _DBinstance;
    public static SimpleDB DBinstance
    {
        get
        {
            // The lazy lookup lets callers reach the instance before its Start has run.
            if (_DBinstance == null)
            {
                _DBinstance = FindObjectOfType<SimpleDB>();
            }
            return _DBinstance;
        }

    }



    void Start()
    {
        // The first instance survives scene loads, also when the getter found it before this Start.
        // A copy in a reloaded scene destroys its own GameObject.
        if (_DBinstance == null || _DBinstance == this)
        {
            DontDestroyOnLoad(this.gameObject);
            _DBinstance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // This also runs on a duplicate that is about to be destroyed. With the row already
        // present it inserts nothing.
        CreateDB(0,5,0);
    }

    public void CreateDB(int checkpointID,int currentHP, int currentCrystals)
    {
        using (var connection = new SqliteConnection(dbName))
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                // IF NOT EXISTS lets this run on every start without failing.
                command.CommandText = "CREATE TABLE IF NOT EXISTS player(ID INT, checkpoint INT, health INT, healthCrystals INT);";
                command.ExecuteNonQuery();
            }

            using (var command = connection.CreateCommand())
            {
                // COUNT(*) returns exactly one row, so the loop body runs once.
                command.CommandText = "  SELECT COUNT(*) FROM player";
                using IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // A fresh table, with a count of 0, gets its row here, and the values passed
                    // in become the starting save. A count of exactly 1 inserts nothing.
                    if (reader.GetInt32(0) != 1)
                    {
                        using (var insertion = connection.CreateCommand())
                        {
                            insertion.CommandText = "  INSERT INTO player(ID ,checkpoint, health, healthCrystals) VALUES (@id ,@checkpoint , @health , @crystals);";
                            insertion.Parameters.AddWithValue("@id", 1);
                            insertion.Parameters.AddWithValue("@checkpoint", checkpointID);
                            insertion.Parameters.AddWithValue("@health", currentHP);
                            insertion.Parameters.AddWithValue("@crystals", currentCrystals);
                            insertion.ExecuteNonQuery();
                        }

                    }


                }



            }

            connection.Close();
        }
    }
    
    public void NewCharacter(int checkpointID, int HP, int Crystals)
    {
        using (var connection = new SqliteConnection(dbName))
        {
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                // There is no WHERE clause, so every row in the table is overwritten with these
                // values.
                command.CommandText = "  UPDATE  player SET checkpoint = @checkpoint , health = @health , healthCrystals = @crystals;";
                command.Parameters.AddWithValue("@checkpoint", checkpointID);
                command.Parameters.AddWithValue("@health", HP);
                command.Parameters.AddWithValue("@crystals", Crystals);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }
    public void SaveCheckPoint(int checkpointID, int HP, int Crystals)
    {
        using (var connection = new SqliteConnection(dbName))
        {
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                // The same statement as NewCharacter; the two differ only in who calls them.
                command.CommandText = "  UPDATE  player SET checkpoint = @checkpoint , health = @health , healthCrystals = @crystals;";
                command.Parameters.AddWithValue("@checkpoint", checkpointID);
                command.Parameters.AddWithValue("@health", HP);
                command.Parameters.AddWithValue("@crystals", Crystals);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }

    public void LoadGame()
    {
        using (var connection = new SqliteConnection(dbName))
        {
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                // Columns are read by position, 1 checkpoint, 2 health and 3 healthCrystals,
                // matching the CREATE TABLE order. If there are several rows, the last one read
                // wins. If there are none, the fields keep their previous values.
                command.CommandText = "  SELECT * FROM player";
                using IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    currentCheckpoint = reader.GetInt32(1);
                    currentHP = reader.GetInt32(2);
                    currentCrystals = reader.GetInt32(3);
                }
            }

            connection.Close();
        }
    }
}
