/*
 * Each line links a from marker to a to marker, and lookups match both ends by reference. Outside
 * endless mode Init adds lines for marker pairs whose edges lead into their own sectors, then
 * ShowConnections hides each line, records it on its two markers and redraws it. Clear creates
 * fresh lists and the pool that AddConnection draws from, and RemoveConnection returns lines to
 * that pool, resetting their splines.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Pool;
using UnityEngine.UIElements;
using SYSALIN.Game;

namespace UI.AstralMap
{
    /// <summary>
    /// Creates, shows and finds the lines between sector markers. Lines come from a pool that
    /// creates a new element in the container for each line.
    /// </summary>
    public class AstralTableLineController
    {
        public UIObjective LastSector;
        public ObjectPool<Connection> _linePool;
        public VisualElement _container;
        public UIObjective _target;
        public List<UIObjective> _objectives;
        public List<Connection> _connections;
        public Connection _activeConnection;

        public void Init(List<UIObjective> objectives, bool endless = false)
        {
            if (endless)
                return;

            AddConnections(objectives);
            ShowConnections();
        }

        /// <summary>
        /// Visits every ordered pair of different markers. Once objective1 has an edge into its own
        /// sector, every edge of objective2 leading into objective2's sector adds a line from 1 to
        /// 2, unless that sector has the same original definition as objective1's sector; several
        /// matching edges add several lines.
        /// </summary>
        public void AddConnections(List<UIObjective> objectives)
        {
            foreach (UIObjective objective1 in objectives)
            {
                 foreach (UIObjective objective2 in objectives)
                {
                    if (objective1 == objective2 || DataContainer.GetData<EncounterCache>().settings.f) //dont create connections when endlessmode
                        continue;

                    for (int i = 0; i < UIObjective.EDGE_COUNT; i++)
                    {
                        var edge = objective1.edges[i];
                        if(edge.field != null)
                        {
                            if (objective1.Sector == edge.field)
                            {
                                for (int j = 0; j < UIObjective.EDGE_COUNT; j++)
                                {
                                    var edge2 = objective2.edges[j];
                                    if (edge2.field != null || !objective1.posCandidateHistory.ContainsKey(j))
                                    {
                                        if (objective2.Sector == edge2.field)
                                        {
                                            if (edge2.field.original_definition == objective1.Sector.original_definition)
                                            {
                                                continue;
                                            }


                                            AddConnection(objective1, objective2);
                                        }
                                    }
                                }

                            }
                        }
                        
                }
                }
            }
        }

        /// <summary>
        /// The from and to markers are looked up by sector in _objectives and must be there; each
        /// gets this line as its outgoing or incoming path before the line is redrawn.
        /// </summary>
        public void ShowConnections()
        {
            foreach (Connection item in this._connections)
            {
                item.Hide();

                _objectives.Find(x => x.Sector == item._from.Sector)._outPath = item;
                _objectives.Find(x => x.Sector == item._to.Sector)._inPath = item;

                item.UpdateConnection(_objectives.Find(x => x.Sector == item._from.Sector),
                    _objectives.Find(x => x.Sector == item._to.Sector), _container, false);
            }
        }

        public void Clear()
        {
             _connections.Clear();
             _objectives.Clear();

            _connections = new();
            _objectives = new();

        // createFunc adds a new named line element to the container for each Get without a release.
        _linePool = new ObjectPool<Connection>(
                createFunc: () => { var line = new Connection { name = "lane-vectorline" }; _container.Add(line); return line; },
                actionOnRelease: x => x.ResetSpline(),
                collectionCheck: false
                );

        _linePool.Clear();

        }

        /// <summary>
        /// Acts only for a tracked marker while a target is set: lines touching the target that are
        /// not hovered are hidden, and the active line is updated and shown.
        /// </summary>
        public void Update(UIObjective obj)
        {
            if (_objectives.Contains(obj) && _target != null)
            {
                foreach (Connection item in FindConnectionsWith(_target))
                {
                    if (!item._isHovered)
                    {
                        item.Hide();
                    }
                    if (item == _activeConnection)
                    {
                        UpdateConnection(item);
                        item.Show();
                    }
                }
                return;
            }
        }

        public void UpdateConnection(Connection a)
        {
        }

        /// <summary>
        /// Fresh lines start hidden with an orientation threshold of 200 and are recorded with both
        /// ends before they are drawn.
        /// </summary>
        public Connection AddConnection(UIObjective from, UIObjective to)
        {
            Connection connection = _linePool.Get();
            if (connection == null)
            {
                Debug.LogError("Failed to retrieve a new connection from the pool.");
                return null;
            }

            connection.orientationThreshold = 200;
            connection.Hide();
            _connections.Add(connection);
            connection._from = from;
            connection._to = to;
            connection.UpdateConnection(from, to, _container);
            
            return connection;
        }

        /// <summary>
        /// Only the first matching line is hidden, removed and returned to the pool.
        /// </summary>
        public void RemoveConnection(UIObjective from, UIObjective to)
        {
            Connection connection = FindConnection(from, to);
            if (connection != null)
            {
                connection.Hide();
                _connections.Remove(connection);
                _linePool.Release(connection);
            }
        }

        public void TargetSet(UIObjective newTarget)
        {
            _target = newTarget;
        }

        public void SetTraveled(UIObjective currentSector)
        {
            
        }
        
        /// <summary>
        /// First line from from to to by reference, or null.
        /// </summary>
        public Connection FindConnection(UIObjective from, UIObjective to)
        {
            return _connections.FirstOrDefault(c => c._from == from && c._to == to);
        }

        public List<Connection> FindConnetionsTo(UIObjective target)
        {
            return _connections.Where(c => c._to == target).ToList();
        }

        public List<Connection> FindConnetionsFrom(UIObjective origin)
        {
            return _connections.Where(c => c._from == origin).ToList();
        }

        public List<Connection> FindConnectionsWith(UIObjective obj)
        {
            return _connections.Where(c => c._from == obj || c._to == obj).ToList();
        }
        
        /// <summary>
        /// Same lookup as FindConnection.
        /// </summary>
        public Connection GetConnection(UIObjective from, UIObjective to)
        {
            return _connections.FirstOrDefault(c => c._from == from && c._to == to);
        }

        /// <summary>
        /// A false state does nothing; true hides every line.
        /// </summary>
        public void Toggle(bool state)
        {
            this._connections.ForEach(delegate (Connection x)
            {
                if (!state)
                    return;
                x.Hide();
            });
        }
    }
}
