-- DASolicitud, DAGantt, DAFuente, DASolicitudFuente, DAHistorialFuente, DADetalleSolicitudFuente.

-- Cod_Sol 0 makes a new request under a generated key; a stored key updates that request.
CREATE FUNCTION sp_InsertarSolicitud("Cod_Sol" int, "Fec_Cam" timestamp, "Fec_Sol" timestamp,
    "Desc_Cam" text, "Mot_Cam" text, "Est_Sol" int, "Cod_CCNN" int, "usuario_creacion" int,
    "usuario_modificacion" int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE solicitud SET Fec_Cam = "Fec_Cam", Fec_Sol = "Fec_Sol", Desc_Cam = "Desc_Cam",
        Mot_Cam = "Mot_Cam", Est_Sol = "Est_Sol", Cod_CCNN = "Cod_CCNN",
        usuario_modificacion = sp_InsertarSolicitud.usuario_modificacion
    WHERE Cod_Sol = "Cod_Sol";
    IF NOT FOUND THEN
        INSERT INTO solicitud (Fec_Cam, Fec_Sol, Desc_Cam, Mot_Cam, Est_Sol, Cod_CCNN,
            usuario_creacion, usuario_modificacion)
        VALUES ("Fec_Cam", "Fec_Sol", "Desc_Cam", "Mot_Cam", "Est_Sol", "Cod_CCNN",
            sp_InsertarSolicitud.usuario_creacion, sp_InsertarSolicitud.usuario_modificacion);
    END IF;
END
$$;

-- @SolicitudId and @Est_Sol narrow the list; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosSolicitud("SolicitudId" int, "Est_Sol" int)
RETURNS SETOF solicitud LANGUAGE sql AS $$
    SELECT * FROM solicitud
    WHERE ("SolicitudId" = 0 OR Cod_Sol = "SolicitudId") AND ("Est_Sol" = 0 OR Est_Sol = "Est_Sol")
    ORDER BY Cod_Sol
$$;

CREATE FUNCTION sp_ActualizarEstadoSolicitud("Cod_Sol" int, "Est_Sol" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Est_Sol = "Est_Sol" WHERE Cod_Sol = "Cod_Sol"
$$;

CREATE FUNCTION sp_insertFuente("Nom_Fue" text, "Tipo_Fue" text, "Ext_Fue" text, "Nro_Version" int,
    "Fec_Ejec" timestamp, "Fec_Pase" timestamp, "Ruta_Destino" text, "Est_Fue" int, "Est_Prod" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO fuente (Nom_Fue, Tipo_Fue, Ext_Fue, Nro_Version, Fec_Ejec, Fec_Pase, Ruta_Destino, Est_Fue, Est_Prod)
    VALUES ("Nom_Fue", "Tipo_Fue", "Ext_Fue", "Nro_Version", "Fec_Ejec", "Fec_Pase", "Ruta_Destino", "Est_Fue", "Est_Prod")
$$;

-- @criterio matches the source name anywhere; null or empty gives all.
CREATE FUNCTION sp_ObtenerTodosFuente("criterio" text)
RETURNS SETOF fuente LANGUAGE sql AS $$
    SELECT * FROM fuente
    WHERE coalesce("criterio", '') = '' OR Nom_Fue ILIKE '%' || "criterio" || '%'
    ORDER BY Nom_Fue
$$;

CREATE FUNCTION sp_Auditoria_Solicitud("Cod_Sol" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('solicitud', "Cod_Sol", sp_Auditoria_Solicitud.usuario_modificacion)
$$;

CREATE FUNCTION sp_ObtenerUnoSolicitud("Cod_Sol" int)
RETURNS SETOF solicitud LANGUAGE sql AS $$
    SELECT * FROM solicitud WHERE Cod_Sol = "Cod_Sol"
$$;

-- The request with the names of its business contact, project lead, developer and QA lead.
CREATE FUNCTION sp_ObtenerPresentarSolicitud("SolicitudId" int)
RETURNS TABLE (Cod_Sol int, Fec_Cam timestamp, Fec_Sol timestamp, Desc_Cam text, Mot_Cam text,
    Est_Sol int, Cod_CCNN int, Nom_CCNN text, Cod_JP int, Nom_JP text, Cod_Desa int, Nom_Desa text,
    Cod_JQA int, Nom_JQA text, Dias_Desa int, Ini_Desa timestamp, Fin_Desa timestamp,
    Ini_Doc timestamp, Fin_Doc timestamp, Fec_Env_QA timestamp, Esp_Tec_Desa text, Motivo text)
LANGUAGE sql AS $$
    SELECT s.Cod_Sol, s.Fec_Cam, s.Fec_Sol, s.Desc_Cam, s.Mot_Cam, s.Est_Sol,
        s.Cod_CCNN, cn.Nombres, s.Cod_JP, jp.Nombres, s.Cod_Desa, de.Nombres, s.Cod_JQA, jq.Nombres,
        s.Dias_Desa, s.Ini_Desa, s.Fin_Desa, s.Ini_Doc, s.Fin_Doc, s.Fec_Env_QA, s.Esp_Tec_Desa, s.Motivo
    FROM solicitud s
    LEFT JOIN usuario cn ON cn.UsuarioId = s.Cod_CCNN
    LEFT JOIN usuario jp ON jp.UsuarioId = s.Cod_JP
    LEFT JOIN usuario de ON de.UsuarioId = s.Cod_Desa
    LEFT JOIN usuario jq ON jq.UsuarioId = s.Cod_JQA
    WHERE s.Cod_Sol = "SolicitudId"
$$;

CREATE FUNCTION sp_ActualizarMotivoSolicitud("CodSol" int, "Estado" int, "Motivo" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Est_Sol = "Estado", Motivo = "Motivo" WHERE Cod_Sol = "CodSol"
$$;

CREATE FUNCTION sp_ActualizarJPSolicitud("Cod_Sol" int, "Cod_JP" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Cod_JP = "Cod_JP" WHERE Cod_Sol = "Cod_Sol"
$$;

CREATE FUNCTION sp_AsignarTiempoDesarrollo("Cod_Sol" int, "Dias_Desa" int, "Ini_Desa" timestamp,
    "Fin_Desa" timestamp, "Ini_Doc" timestamp, "Fin_Doc" timestamp, "Fec_Env_QA" timestamp,
    "Esp_Tec_Desa" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Dias_Desa = "Dias_Desa", Ini_Desa = "Ini_Desa", Fin_Desa = "Fin_Desa",
        Ini_Doc = "Ini_Doc", Fin_Doc = "Fin_Doc", Fec_Env_QA = "Fec_Env_QA", Esp_Tec_Desa = "Esp_Tec_Desa"
    WHERE Cod_Sol = "Cod_Sol"
$$;

-- @CodDesa comes as text.
CREATE FUNCTION sp_ActualizarTiempoDesarrollo("CodSol" int, "Estado" int, "EspecTecnicas" text, "CodDesa" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Est_Sol = "Estado", Esp_Tec_Desa = "EspecTecnicas", Cod_Desa = "CodDesa"::int
    WHERE Cod_Sol = "CodSol"
$$;

-- @JefeQA comes as text.
CREATE FUNCTION sp_ActualizarTiempoQA("CodSol" int, "JefeQA" text, "Estado" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Cod_JQA = "JefeQA"::int, Est_Sol = "Estado" WHERE Cod_Sol = "CodSol"
$$;

-- The requests with development time assigned; @SolicitudId and @Est_Sol 0 give all.
CREATE FUNCTION sp_ObtenerTodosSolicitudconCapacity("SolicitudId" int, "Est_Sol" int)
RETURNS SETOF solicitud LANGUAGE sql AS $$
    SELECT * FROM solicitud
    WHERE Dias_Desa IS NOT NULL
      AND ("SolicitudId" = 0 OR Cod_Sol = "SolicitudId") AND ("Est_Sol" = 0 OR Est_Sol = "Est_Sol")
    ORDER BY Cod_Sol
$$;

-- The requests that have a Gantt, one row per Gantt with its dates; @SolicitudId and @Est_Sol 0 give all.
CREATE FUNCTION sp_ObtenerTodosSolicitudConGantt("SolicitudId" int, "Est_Sol" int)
RETURNS TABLE (Cod_Sol int, Fec_Sol timestamp, Desc_Cam text, Est_Sol int, Cod_Gant int,
    Ini_Desa timestamp, Fin_Desa timestamp, Ini_Doc timestamp, Fin_Doc timestamp,
    Fec_Env_QA timestamp, Total_Desa int, Ini_Hab_Qa timestamp, Fin_Hab_QA timestamp,
    Ini_Pru_QA timestamp, Fin_Pru_QA timestamp, Ini_Pru_Usu timestamp, Fin_Pru_Usu timestamp,
    Total_QA int, Ini_PP timestamp, Fin_PP timestamp)
LANGUAGE sql AS $$
    SELECT s.Cod_Sol, s.Fec_Sol, s.Desc_Cam, s.Est_Sol, g.Cod_Gant, g.Ini_Desa, g.Fin_Desa,
        g.Ini_Doc, g.Fin_Doc, g.Fec_Env_QA, g.Total_Desa, g.Ini_Hab_Qa, g.Fin_Hab_QA, g.Ini_Pru_QA,
        g.Fin_Pru_QA, g.Ini_Pru_Usu, g.Fin_Pru_Usu, g.Total_QA, g.Ini_PP, g.Fin_PP
    FROM solicitud s JOIN gantt g ON g.Cod_Sol = s.Cod_Sol
    WHERE ("SolicitudId" = 0 OR s.Cod_Sol = "SolicitudId") AND ("Est_Sol" = 0 OR s.Est_Sol = "Est_Sol")
    ORDER BY s.Cod_Sol, g.Cod_Gant
$$;

-- Cod_Gant 0 makes a new Gantt under a generated key; a stored key updates that Gantt.
CREATE FUNCTION sp_InsertarGantt("Cod_Gant" int, "Cod_Sol" int, "Ini_Desa" timestamp,
    "Fin_Desa" timestamp, "Ini_Doc" timestamp, "Fin_Doc" timestamp, "Fec_Env_QA" timestamp,
    "Total_Desa" int, "Ini_Hab_Qa" timestamp, "Fin_Hab_QA" timestamp, "Ini_Pru_QA" timestamp,
    "Fin_Pru_QA" timestamp, "Ini_Pru_Usu" timestamp, "Fin_Pru_Usu" timestamp, "Total_QA" int,
    "Ini_PP" timestamp, "Fin_PP" timestamp, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE gantt SET Cod_Sol = "Cod_Sol", Ini_Desa = "Ini_Desa", Fin_Desa = "Fin_Desa",
        Ini_Doc = "Ini_Doc", Fin_Doc = "Fin_Doc", Fec_Env_QA = "Fec_Env_QA", Total_Desa = "Total_Desa",
        Ini_Hab_Qa = "Ini_Hab_Qa", Fin_Hab_QA = "Fin_Hab_QA", Ini_Pru_QA = "Ini_Pru_QA",
        Fin_Pru_QA = "Fin_Pru_QA", Ini_Pru_Usu = "Ini_Pru_Usu", Fin_Pru_Usu = "Fin_Pru_Usu",
        Total_QA = "Total_QA", Ini_PP = "Ini_PP", Fin_PP = "Fin_PP",
        usuario_modificacion = sp_InsertarGantt.usuario_modificacion
    WHERE Cod_Gant = "Cod_Gant";
    IF NOT FOUND THEN
        INSERT INTO gantt (Cod_Sol, Ini_Desa, Fin_Desa, Ini_Doc, Fin_Doc, Fec_Env_QA, Total_Desa,
            Ini_Hab_Qa, Fin_Hab_QA, Ini_Pru_QA, Fin_Pru_QA, Ini_Pru_Usu, Fin_Pru_Usu, Total_QA,
            Ini_PP, Fin_PP, usuario_creacion, usuario_modificacion)
        VALUES ("Cod_Sol", "Ini_Desa", "Fin_Desa", "Ini_Doc", "Fin_Doc", "Fec_Env_QA", "Total_Desa",
            "Ini_Hab_Qa", "Fin_Hab_QA", "Ini_Pru_QA", "Fin_Pru_QA", "Ini_Pru_Usu", "Fin_Pru_Usu",
            "Total_QA", "Ini_PP", "Fin_PP", sp_InsertarGantt.usuario_creacion,
            sp_InsertarGantt.usuario_modificacion);
    END IF;
END
$$;

CREATE FUNCTION sp_Auditoria_Gantt("Cod_Gant" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('gantt', "Cod_Gant", sp_Auditoria_Gantt.usuario_modificacion)
$$;

CREATE FUNCTION sp_ObtenerTodosGantt()
RETURNS SETOF gantt LANGUAGE sql AS $$
    SELECT * FROM gantt ORDER BY Cod_Gant
$$;

CREATE FUNCTION sp_ObtenerUnoGantt("Cod_Gant" int)
RETURNS SETOF gantt LANGUAGE sql AS $$
    SELECT * FROM gantt WHERE Cod_Gant = "Cod_Gant"
$$;

-- The source is found by its key, @Cod_Fue; its name may change with the rest.
CREATE FUNCTION sp_updateFuente("Cod_Fue" int, "Nom_Fue" text, "Tipo_Fue" text, "Ext_Fue" text,
    "Nro_Version" int, "Fec_Ejec" timestamp, "Fec_Pase" timestamp, "Ruta_Destino" text, "Est_Fue" int,
    "Est_Prod" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE fuente SET Nom_Fue = "Nom_Fue", Tipo_Fue = "Tipo_Fue", Ext_Fue = "Ext_Fue",
        Nro_Version = "Nro_Version", Fec_Ejec = "Fec_Ejec", Fec_Pase = "Fec_Pase",
        Ruta_Destino = "Ruta_Destino", Est_Fue = "Est_Fue", Est_Prod = "Est_Prod"
    WHERE Cod_Fue = "Cod_Fue"
$$;

CREATE FUNCTION sp_ActualizarEstadoFuente("Cod_Fue" int, "Est_Fue" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE fuente SET Est_Fue = "Est_Fue" WHERE Cod_Fue = "Cod_Fue"
$$;

CREATE FUNCTION sp_deleteFuente("Cod_Fue" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM fuente WHERE Cod_Fue = "Cod_Fue"
$$;

CREATE FUNCTION sp_ObtenerUnoFuente("Cod_Fue" int)
RETURNS SETOF fuente LANGUAGE sql AS $$
    SELECT * FROM fuente WHERE Cod_Fue = "Cod_Fue"
$$;

-- The sources matching @criterio that the request @Cod_Sol asked for in its source requests;
-- @Cod_Sol 0 gives every source matching @criterio.
CREATE FUNCTION sp_ObtenerTodosFuentexRDC("criterio" text, "Cod_Sol" int)
RETURNS SETOF fuente LANGUAGE sql AS $$
    SELECT * FROM fuente f
    WHERE (coalesce("criterio", '') = '' OR f.Nom_Fue ILIKE '%' || "criterio" || '%')
      AND ("Cod_Sol" = 0 OR f.Cod_Fue IN (
          SELECT d.Cod_Fue FROM detalle_solicitud_fuente d
          JOIN solicitud_fuente sf ON sf.Cod_SolFue = d.Cod_SolFue
          WHERE sf.Cod_Sol = "Cod_Sol"))
    ORDER BY f.Nom_Fue
$$;

-- Per source, how many RDC detail rows dated in the range name it, most used first.
CREATE FUNCTION sp_ReporteFuentesMasUtilizados("Fecha_ini" timestamp, "Fecha_fin" timestamp)
RETURNS TABLE (Cod_Fue int, Nom_Fue text, Cantidad int)
LANGUAGE sql AS $$
    SELECT f.Cod_Fue, f.Nom_Fue, count(*)::int
    FROM detalle_rdc d JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Fec_Fue BETWEEN "Fecha_ini" AND "Fecha_fin"
    GROUP BY f.Cod_Fue, f.Nom_Fue
    ORDER BY 3 DESC, f.Nom_Fue
$$;

-- Cod_SolFue 0 makes a new source request under a generated key; a stored key updates it.
-- Returns the key.
CREATE FUNCTION sp_InsertarSolicitudFuente("Cod_SolFue" int, "Cod_Sol" int, "Cod_Tipo" int,
    "Est_SolFue" int, "usuario_creacion" int, "usuario_modificacion" int, "Rut_SolFue" text)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE solicitud_fuente SET Cod_Sol = "Cod_Sol", Cod_Tipo = "Cod_Tipo", Est_SolFue = "Est_SolFue",
        Rut_SolFue = "Rut_SolFue", usuario_modificacion = sp_InsertarSolicitudFuente.usuario_modificacion
    WHERE Cod_SolFue = "Cod_SolFue"
    RETURNING Cod_SolFue INTO clave;
    IF clave IS NULL THEN
        INSERT INTO solicitud_fuente (Cod_Sol, Cod_Tipo, Est_SolFue, Rut_SolFue, usuario_creacion,
            usuario_modificacion)
        VALUES ("Cod_Sol", "Cod_Tipo", "Est_SolFue", "Rut_SolFue",
            sp_InsertarSolicitudFuente.usuario_creacion, sp_InsertarSolicitudFuente.usuario_modificacion)
        RETURNING Cod_SolFue INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_SolicitudFuente("Cod_SolFue" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('solicitud_fuente', "Cod_SolFue", sp_Auditoria_SolicitudFuente.usuario_modificacion)
$$;

-- Removes the source request with its details.
CREATE FUNCTION sp_deleteSolicitudFuente("Cod_SolFue" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM detalle_solicitud_fuente WHERE Cod_SolFue = "Cod_SolFue";
    DELETE FROM solicitud_fuente WHERE Cod_SolFue = "Cod_SolFue";
$$;

CREATE FUNCTION sp_ActualizarSolicitudFuente_RutaSol("Cod_SolFue" int, "Cod_Sol" int, "Rut_SolFue" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_fuente SET Rut_SolFue = "Rut_SolFue"
    WHERE Cod_SolFue = "Cod_SolFue" AND Cod_Sol = "Cod_Sol"
$$;

CREATE FUNCTION sp_ActualizarEstadoSolicitudFuente("Cod_SolFue" int, "Est_SolFue" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud_fuente SET Est_SolFue = "Est_SolFue" WHERE Cod_SolFue = "Cod_SolFue"
$$;

-- @Est_Sol filters the source request's state (Est_SolFue); @SolicitudFuenteId and @Est_Sol 0 give all.
CREATE FUNCTION sp_ObtenerTodosSolicitudFuente("SolicitudFuenteId" int, "Est_Sol" int)
RETURNS SETOF solicitud_fuente LANGUAGE sql AS $$
    SELECT * FROM solicitud_fuente
    WHERE ("SolicitudFuenteId" = 0 OR Cod_SolFue = "SolicitudFuenteId")
      AND ("Est_Sol" = 0 OR Est_SolFue = "Est_Sol")
    ORDER BY Cod_SolFue
$$;

CREATE FUNCTION sp_ObtenerUnoSolicitudFuente("SolicitudFuenteId" int)
RETURNS SETOF solicitud_fuente LANGUAGE sql AS $$
    SELECT * FROM solicitud_fuente WHERE Cod_SolFue = "SolicitudFuenteId"
$$;

-- The details of a source request with the source names; @Cod_Fue 0 gives all its sources.
CREATE FUNCTION sp_ObtenerDetalleSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int)
RETURNS TABLE (Cod_SolFue int, Cod_Fue int, Nom_Fue text, Mod_Fue int, Est_FueSol int, Obs_Fue text)
LANGUAGE sql AS $$
    SELECT d.Cod_SolFue, d.Cod_Fue, f.Nom_Fue, d.Mod_Fue, d.Est_FueSol, d.Obs_Fue
    FROM detalle_solicitud_fuente d JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_SolFue = "Cod_SolFue" AND ("Cod_Fue" = 0 OR d.Cod_Fue = "Cod_Fue")
    ORDER BY f.Nom_Fue
$$;

-- A detail already stored under @Cod_SolFue and @Cod_Fue is updated.
CREATE FUNCTION sp_InsertarDetalleSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int, "Mod_Fue" int,
    "Est_FueSol" int, "Obs_Fue" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_solicitud_fuente (Cod_SolFue, Cod_Fue, Mod_Fue, Est_FueSol, Obs_Fue)
    VALUES ("Cod_SolFue", "Cod_Fue", "Mod_Fue", "Est_FueSol", "Obs_Fue")
    ON CONFLICT (Cod_SolFue, Cod_Fue) DO UPDATE
    SET Mod_Fue = EXCLUDED.Mod_Fue, Est_FueSol = EXCLUDED.Est_FueSol, Obs_Fue = EXCLUDED.Obs_Fue
$$;

CREATE FUNCTION sp_updateDetalleSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int, "Est_FueSol" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE detalle_solicitud_fuente SET Est_FueSol = "Est_FueSol"
    WHERE Cod_SolFue = "Cod_SolFue" AND Cod_Fue = "Cod_Fue"
$$;

CREATE FUNCTION sp_ActualizarRptaSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int, "Est_FueSol" int, "Obs_Fue" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE detalle_solicitud_fuente SET Est_FueSol = "Est_FueSol", Obs_Fue = "Obs_Fue"
    WHERE Cod_SolFue = "Cod_SolFue" AND Cod_Fue = "Cod_Fue"
$$;

-- Removes the detail only while its status is @Est_FueSol.
CREATE FUNCTION sp_deleteDetalleSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int, "Est_FueSol" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM detalle_solicitud_fuente
    WHERE Cod_SolFue = "Cod_SolFue" AND Cod_Fue = "Cod_Fue" AND Est_FueSol = "Est_FueSol"
$$;

CREATE FUNCTION sp_ObtenerTodosDetalleSolicitudFuente()
RETURNS SETOF detalle_solicitud_fuente LANGUAGE sql AS $$
    SELECT * FROM detalle_solicitud_fuente ORDER BY Cod_SolFue, Cod_Fue
$$;

-- Gives the detail only while its status is @Est_FueSol.
CREATE FUNCTION sp_ObtenerUnoDetalleSolicitudFuente("Cod_SolFue" int, "Cod_Fue" int, "Est_FueSol" int)
RETURNS SETOF detalle_solicitud_fuente LANGUAGE sql AS $$
    SELECT * FROM detalle_solicitud_fuente
    WHERE Cod_SolFue = "Cod_SolFue" AND Cod_Fue = "Cod_Fue" AND Est_FueSol = "Est_FueSol"
$$;

-- Returns the new history key.
CREATE FUNCTION sp_InsertarHistorialFuente("COD_FUE" int, "FECHA" timestamp)
RETURNS int LANGUAGE sql AS $$
    INSERT INTO historial_fuente (Cod_Fue, Fecha) VALUES ("COD_FUE", "FECHA") RETURNING Cod_His
$$;
