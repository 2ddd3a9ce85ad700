-- DASolicitudEmergencia, DADetalleSolicitudEmergencia, DASolicitudReversa.
-- No query here depends on a particular state: Est_Sol_Eme and Est_Sol_Rev are the values the callers pass.

-- Cod_Sol_Emergencia 0 makes a new request under a generated key; a stored key updates it. Returns the key.
CREATE FUNCTION sp_InsertarSolicitudEmergencia("Cod_Sol_Emergencia" int, "Desc_Mot" text,
    "Est_Sol_Eme" int, "Fec_Comp" timestamp, "Resultados" text, "usuario_creacion" int,
    "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE solicitud_emergencia SET Desc_Mot = "Desc_Mot", Est_Sol_Eme = "Est_Sol_Eme",
        Fec_Comp = "Fec_Comp", Resultados = "Resultados",
        usuario_modificacion = sp_InsertarSolicitudEmergencia.usuario_modificacion
    WHERE Cod_Sol_Emergencia = "Cod_Sol_Emergencia"
    RETURNING Cod_Sol_Emergencia INTO clave;
    IF clave IS NULL THEN
        INSERT INTO solicitud_emergencia (Desc_Mot, Est_Sol_Eme, Fec_Comp, Resultados,
            usuario_creacion, usuario_modificacion)
        VALUES ("Desc_Mot", "Est_Sol_Eme", "Fec_Comp", "Resultados",
            sp_InsertarSolicitudEmergencia.usuario_creacion, sp_InsertarSolicitudEmergencia.usuario_modificacion)
        RETURNING Cod_Sol_Emergencia INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_SolicitudEmergencia("Cod_Sol_Emergencia" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('solicitud_emergencia', "Cod_Sol_Emergencia", sp_Auditoria_SolicitudEmergencia.usuario_modificacion)
$$;

CREATE FUNCTION sp_ActualizarEstadoSolicitudEmergencia("Cod_Sol_Emergencia" int, "Est_Sol_Eme" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_emergencia SET Est_Sol_Eme = "Est_Sol_Eme" WHERE Cod_Sol_Emergencia = "Cod_Sol_Emergencia"
$$;

CREATE FUNCTION sp_ActualizarResultadosSolicitudEmergencia("Cod_Sol_Emergencia" int, "Resultados" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_emergencia SET Resultados = "Resultados" WHERE Cod_Sol_Emergencia = "Cod_Sol_Emergencia"
$$;

-- @Cod_Sol_Emergencia and @Est_Sol_Eme narrow the list; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosSolicitudEmergencia("Cod_Sol_Emergencia" int, "Est_Sol_Eme" int)
RETURNS SETOF solicitud_emergencia LANGUAGE sql AS $$
    SELECT * FROM solicitud_emergencia
    WHERE ("Cod_Sol_Emergencia" = 0 OR Cod_Sol_Emergencia = "Cod_Sol_Emergencia")
      AND ("Est_Sol_Eme" = 0 OR Est_Sol_Eme = "Est_Sol_Eme")
    ORDER BY Cod_Sol_Emergencia
$$;

-- One row per request and source (a request without sources has one row with no source), over the
-- requests whose Fec_Comp lies between @Fecha_ini and @Fecha_fin, both included.
CREATE FUNCTION sp_ReportePasesEmergencia("Fecha_ini" timestamp, "Fecha_fin" timestamp)
RETURNS TABLE (Cod_Sol_Emergencia int, Desc_Mot text, Est_Sol_Eme int, Fec_Comp timestamp,
    Resultados text, Cod_Fue int, Nom_Fue text, Desc_Cam text, Ruta_Origen text, Fec_Fue timestamp)
LANGUAGE sql AS $$
    SELECT s.Cod_Sol_Emergencia, s.Desc_Mot, s.Est_Sol_Eme, s.Fec_Comp, s.Resultados,
        d.Cod_Fue, f.Nom_Fue, d.Desc_Cam, d.Ruta_Origen, d.Fec_Fue
    FROM solicitud_emergencia s
    LEFT JOIN detalle_solicitud_emergencia d ON d.Cod_Sol_Emergencia = s.Cod_Sol_Emergencia
    LEFT JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE s.Fec_Comp BETWEEN "Fecha_ini" AND "Fecha_fin"
    ORDER BY s.Fec_Comp, s.Cod_Sol_Emergencia, f.Nom_Fue
$$;

CREATE FUNCTION sp_InsertarDetalleSolicitudEmergencia("Cod_Sol_Emergencia" int, "Cod_Fue" int,
    "Desc_Cam" text, "Ruta_Origen" text, "Fec_Fue" timestamp)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_solicitud_emergencia (Cod_Sol_Emergencia, Cod_Fue, Desc_Cam, Ruta_Origen, Fec_Fue)
    VALUES ("Cod_Sol_Emergencia", "Cod_Fue", "Desc_Cam", "Ruta_Origen", "Fec_Fue")
$$;

-- Removes the request's row of @Cod_Fue; all its rows when @Cod_Fue is 0.
CREATE FUNCTION sp_deleteDetalleSolicitudEmergencia("Cod_Sol_Emergencia" int, "Cod_Fue" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM detalle_solicitud_emergencia
    WHERE Cod_Sol_Emergencia = "Cod_Sol_Emergencia" AND ("Cod_Fue" = 0 OR Cod_Fue = "Cod_Fue")
$$;

-- The columns IngresoDetalle takes back, with the source names.
CREATE FUNCTION sp_ObtenerDetalleSolicitudEmergencia("Cod_Sol_Emergencia" int)
RETURNS TABLE (Cod_Sol_Emergencia int, Cod_Fue int, Nom_Fue text, Desc_Cam text, Ruta_Origen text,
    Fec_Fue timestamp)
LANGUAGE sql AS $$
    SELECT d.Cod_Sol_Emergencia, d.Cod_Fue, f.Nom_Fue, d.Desc_Cam, d.Ruta_Origen, d.Fec_Fue
    FROM detalle_solicitud_emergencia d
    LEFT JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_Sol_Emergencia = "Cod_Sol_Emergencia"
    ORDER BY f.Nom_Fue
$$;

-- Cod_Sol_Reversa 0 makes a new request under a generated key; a stored key updates it. Returns the key.
CREATE FUNCTION sp_InsertarSolicitudReversa("Cod_Sol_Reversa" int, "Motivo_Cambio" text,
    "Cod_RDC" int, "Est_Sol_Rev" int, "Comentario_JP" text, "Obs_Control_Cambio" text,
    "Resultados_PP" text, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE solicitud_reversa SET Motivo_Cambio = "Motivo_Cambio", Cod_RDC = "Cod_RDC",
        Est_Sol_Rev = "Est_Sol_Rev", Comentario_JP = "Comentario_JP",
        Obs_Control_Cambio = "Obs_Control_Cambio", Resultados_PP = "Resultados_PP",
        usuario_modificacion = sp_InsertarSolicitudReversa.usuario_modificacion
    WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
    RETURNING Cod_Sol_Reversa INTO clave;
    IF clave IS NULL THEN
        INSERT INTO solicitud_reversa (Motivo_Cambio, Cod_RDC, Est_Sol_Rev, Comentario_JP,
            Obs_Control_Cambio, Resultados_PP, usuario_creacion, usuario_modificacion)
        VALUES ("Motivo_Cambio", "Cod_RDC", "Est_Sol_Rev", "Comentario_JP", "Obs_Control_Cambio",
            "Resultados_PP", sp_InsertarSolicitudReversa.usuario_creacion,
            sp_InsertarSolicitudReversa.usuario_modificacion)
        RETURNING Cod_Sol_Reversa INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_SolicitudReversa("Cod_Sol_Reversa" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('solicitud_reversa', "Cod_Sol_Reversa", sp_Auditoria_SolicitudReversa.usuario_modificacion)
$$;

CREATE FUNCTION sp_ActualizarEstadoSolicitudReversa("Cod_Sol_Reversa" int, "Est_Sol_Rev" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_reversa SET Est_Sol_Rev = "Est_Sol_Rev" WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
$$;

CREATE FUNCTION sp_ActualizarComentarioSolicitudReversa("Cod_Sol_Reversa" int, "Comentario_JP" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_reversa SET Comentario_JP = "Comentario_JP" WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
$$;

CREATE FUNCTION sp_ActualizarObservacionesSolicitudReversa("Cod_Sol_Reversa" int, "Observaciones" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_reversa SET Obs_Control_Cambio = "Observaciones" WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
$$;

CREATE FUNCTION sp_ActualizarResultadosSolicitudReversa("Cod_Sol_Reversa" int, "Resultados" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_reversa SET Resultados_PP = "Resultados" WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
$$;

CREATE FUNCTION sp_ObtenerUnoSolicitudReversa("Cod_Sol_Reversa" int)
RETURNS SETOF solicitud_reversa LANGUAGE sql AS $$
    SELECT * FROM solicitud_reversa WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa"
$$;

CREATE FUNCTION sp_ObtenerUnoSolicitudReversaPorEstado("Cod_Sol_Reversa" int, "Est_Sol_Rev" int)
RETURNS SETOF solicitud_reversa LANGUAGE sql AS $$
    SELECT * FROM solicitud_reversa WHERE Cod_Sol_Reversa = "Cod_Sol_Reversa" AND Est_Sol_Rev = "Est_Sol_Rev"
$$;

-- A source already in the request gets its dates replaced.
CREATE FUNCTION sp_InsertDetalleSolicitudReversa("Cod_Sol_Reversa" int, "Cod_Fue" int,
    "Fec_Nueva" timestamp, "Fec_Ant" timestamp)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_solicitud_reversa (Cod_Sol_Reversa, Cod_Fue, Fec_Nueva, Fec_Ant)
    VALUES ("Cod_Sol_Reversa", "Cod_Fue", "Fec_Nueva", "Fec_Ant")
    ON CONFLICT (Cod_Sol_Reversa, Cod_Fue) DO UPDATE SET Fec_Nueva = excluded.Fec_Nueva, Fec_Ant = excluded.Fec_Ant
$$;

-- Every source of the RDC (its detalle_rdc rows), with its new and previous date in the reversal
-- request; a source the request does not reverse has no dates.
CREATE FUNCTION sp_ObtenerDetalleReversaFuente("Cod_Sol_Reversa" int, "Cod_Rdc" int)
RETURNS TABLE (Cod_Fue int, Nom_Fue text, Version int, Ruta_Origen text, Fec_Fue timestamp,
    Fec_Nueva timestamp, Fec_Ant timestamp)
LANGUAGE sql AS $$
    SELECT d.Cod_Fue, f.Nom_Fue, d.Version, d.Ruta_Origen, d.Fec_Fue, r.Fec_Nueva, r.Fec_Ant
    FROM detalle_rdc d
    LEFT JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    LEFT JOIN detalle_solicitud_reversa r ON r.Cod_Sol_Reversa = "Cod_Sol_Reversa" AND r.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_Rdc = "Cod_Rdc"
    ORDER BY f.Nom_Fue
$$;

-- One row per request and reversed source (a request without sources has one row with no source),
-- over the requests created between @Fecha_ini and @Fecha_fin, both included.
CREATE FUNCTION sp_ReportePasesReversados("Fecha_ini" timestamp, "Fecha_fin" timestamp)
RETURNS TABLE (Cod_Sol_Reversa int, Cod_RDC int, Motivo_Cambio text, Est_Sol_Rev int,
    Comentario_JP text, Obs_Control_Cambio text, Resultados_PP text, fecha_creacion timestamp,
    Cod_Fue int, Nom_Fue text, Fec_Nueva timestamp, Fec_Ant timestamp)
LANGUAGE sql AS $$
    SELECT s.Cod_Sol_Reversa, s.Cod_RDC, s.Motivo_Cambio, s.Est_Sol_Rev, s.Comentario_JP,
        s.Obs_Control_Cambio, s.Resultados_PP, s.fecha_creacion, d.Cod_Fue, f.Nom_Fue,
        d.Fec_Nueva, d.Fec_Ant
    FROM solicitud_reversa s
    LEFT JOIN detalle_solicitud_reversa d ON d.Cod_Sol_Reversa = s.Cod_Sol_Reversa
    LEFT JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE s.fecha_creacion BETWEEN "Fecha_ini" AND "Fecha_fin"
    ORDER BY s.fecha_creacion, s.Cod_Sol_Reversa, f.Nom_Fue
$$;
